using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace TorleRo
{
    /// <summary>
    /// One opened file and what the views, dialogs and reports do with it: selection, undo/redo,
    /// judging and the time and tilt corrections.
    /// </summary>
    public class CPSTController
    {
        /// <summary>
        /// The UIParam fields SaveLocalCfg writes to pst.cfg, one "name=value" line each.
        /// </summary>
        private static readonly string[] CfgItems = { "ShowVH", "VHCoordinateStart", "VHCoordinateEnd", "ShowAH",
            "AHCoordinateStart", "AHCoordinateEnd", "ShowFH", "FHCoordinateStart", "FHCoordinateEnd", "ShowPSDH",
            "PSDHCoordinateStart", "PSDHCoordinateEnd", "cfgLock" };

        public bool _isbakdatashow;
        public List<float> _judgeSection = new List<float>();

        /// <summary>
        /// Samples each section's waves are shifted by ModifyWave, so RecoverWave can move the
        /// first arrivals back; and whether the section's tilt correction is the non-linear one.
        /// </summary>
        private int[] _waveShift;
        private bool[] _tiltNoLine;
        private Stack<object[]> _undo = new Stack<object[]>();
        private Stack<object[]> _redo = new Stack<object[]>();

        public CPSTController(string fileName)
        {
            try
            {
                PstData = new CPSTData(fileName);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                PstData = null;
            }
            int count = PstData == null ? 0 : PstData.PstFileData.SectData.Count;
            TimeAmend = new List<float>(new float[count]);
            TiltAmend = new CPstTiltAmend[count];
            for (int i = 0; i < count; i++)
                TiltAmend[i] = new CPstTiltAmend();
            _waveShift = new int[count];
            _tiltNoLine = new bool[count];
            SelectDepths = new List<float>();
            UIParam = new CPSTUIParam();
            LockedParam = new CPSTLockedParam();
            if (PstData == null)
                return;
            UIParam.BGapNormalizedVal = PstData.PstFileData.SectData.SelectMany(s => s.Points).Select(p => (float)p.Gain).DefaultIfEmpty(1f).Max();
            LoadLocalCfg(Path.Combine(Path.GetDirectoryName(Path.GetFullPath(fileName)), "pst.cfg"));
        }

        public CPSTData PstData { get; set; }

        public string CurFileName
        {
            get { return PstData?.CurFileName; }
        }

        public CPSTUIParam UIParam { get; private set; }

        public CPSTLockedParam LockedParam { get; private set; }

        public int CurSectNo { get; set; }

        public int CurPointIdx { get; set; }

        public List<float> SelectDepths { get; set; }

        /// <summary>
        /// Time correction of each section, us.
        /// </summary>
        public List<float> TimeAmend { get; private set; }

        public CPstTiltAmend[] TiltAmend { get; private set; }

        /// <summary>
        /// The backup copy is shown instead of the data while _isbakdatashow is set and the file
        /// has one.
        /// </summary>
        private bool ShowBak
        {
            get { return _isbakdatashow && FileData.bakSectData.Count > 0; }
        }

        /// <summary>
        /// The file's data; a controller whose file gave none (or was closed) answers with empty
        /// data, so views that still hold it draw nothing.
        /// </summary>
        private CPstFileData FileData
        {
            get { return PstData?.PstFileData ?? new CPstFileData(); }
        }

        public CPstPrjCfg PrjCfg
        {
            get { return ShowBak ? FileData.bakPstCfg.PrjCfg : FileData.PstCfg.PrjCfg; }
        }

        public CPstFileInfo FileInfo
        {
            get { return ShowBak ? FileData.bakPstCfg.FileInfo : FileData.PstCfg.FileInfo; }
        }

        public List<CPstSectData> ListSectData
        {
            get { return ShowBak ? FileData.bakSectData : FileData.SectData; }
        }

        public List<CPstSectInfo> ListSectInfo
        {
            get { return ListSectData.Select(s => s.SectInfo).ToList(); }
        }

        public List<CPstChnnelInfo> ChInfoList
        {
            get { return PrjCfg.ChInfoList; }
        }

        /// <summary>
        /// Distance between two measuring points, mm.
        /// </summary>
        public float Gap
        {
            get { return PrjCfg.SampleInfo.Gap; }
        }

        public float SampleInterval
        {
            get { return PrjCfg.SampleInfo.SampleInterval; }
        }

        /// <summary>
        /// Writes through the reader the file was loaded with; the name's ending picks the format.
        /// </summary>
        public bool SaveFile(string fileName)
        {
            try
            {
                PstData.DataOpr.SaveAsFile(PstData.PstFileData, fileName);
                return true;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                return false;
            }
        }

        public void CloseFile()
        {
            PstData = null;
            _undo.Clear();
            _redo.Clear();
        }

        /// <summary>
        /// False when the sections do not hold the same number of points.
        /// </summary>
        public bool CheckSectionTestLen()
        {
            return PstData.PstFileData.SectData.Select(s => s.Points.Count).Distinct().Count() <= 1;
        }

        public void SaveLocalCfg(string cfgFilePath)
        {
            File.WriteAllLines(cfgFilePath, CfgItems.Select(n => n + "=" + Convert.ToString(typeof(CPSTUIParam).GetField(n).GetValue(UIParam), CultureInfo.InvariantCulture)));
        }

        private void LoadLocalCfg(string cfgFilePath)
        {
            if (!File.Exists(cfgFilePath))
                return;
            foreach (string line in File.ReadAllLines(cfgFilePath))
            {
                string[] item = line.Split('=');
                FieldInfo field = item.Length == 2 && CfgItems.Contains(item[0]) ? typeof(CPSTUIParam).GetField(item[0]) : null;
                if (field != null)
                    field.SetValue(UIParam, Convert.ChangeType(item[1], field.FieldType, CultureInfo.InvariantCulture));
            }
        }

        public string GetSectName(int sectNo)
        {
            CPstSectInfo info = ListSectData[sectNo].SectInfo;
            if (!string.IsNullOrEmpty(info.SectName))
                return info.SectName;
            return ChInfoList[info.SourNO].PipeName + "-" + ChInfoList[info.DestNO].PipeName;
        }

        /// <summary>
        /// Index of the section's point at depth (m, within 1 mm), -1 when there is none.
        /// </summary>
        public int GetDepthIdx(int sectNo, float depth)
        {
            return ListSectData[sectNo].Points.FindIndex(p => Math.Abs(p.DestDepth - depth) < 0.001f);
        }

        /// <summary>
        /// Index of the last selected depth.
        /// </summary>
        public int GetDepthIdx(int sectNo, List<float> depths)
        {
            return depths.Count == 0 ? -1 : GetDepthIdx(sectNo, depths.Last());
        }

        public void SaveOperate()
        {
            if (!UIParam.UndoEnable || PstData == null)
                return;
            _undo.Push(CPSTGlobal.Clone(CurState()));
            _redo.Clear();
        }

        public void UndoOperate()
        {
            if (_undo.Count == 0)
                return;
            _redo.Push(CurState());
            SetState(_undo.Pop());
        }

        public void RedoOperate()
        {
            if (_redo.Count == 0)
                return;
            _undo.Push(CurState());
            SetState(_redo.Pop());
        }

        public int GetUndoOpCnt()
        {
            return _undo.Count;
        }

        public int GetRedoOpCnt()
        {
            return _redo.Count;
        }

        private object[] CurState()
        {
            return new object[] { PstData.PstFileData, TimeAmend, TiltAmend, _waveShift, _tiltNoLine };
        }

        private void SetState(object[] state)
        {
            PstData.PstFileData = (CPstFileData)state[0];
            TimeAmend = (List<float>)state[1];
            TiltAmend = (CPstTiltAmend[])state[2];
            _waveShift = (int[])state[3];
            _tiltNoLine = (bool[])state[4];
        }

        /// <summary>
        /// Marks each run of points below the section's criteria as one defect: velocity under VC,
        /// amplitude under AC, frequency under HF and PSD over its criterion (the last two where
        /// visible). The judged sections' defects are replaced; the *_HAS_TIP codes judge only
        /// between the two depths of _judgeSection.
        /// </summary>
        public void JudgeWave(int func)
        {
            bool cur = func == (int)BjgFunc.BJG_JUDGE_CUR || func == (int)BjgFunc.BJG_JUDGE_CUR_HAS_TIP;
            bool tip = (func == (int)BjgFunc.BJG_JUDGE_CUR_HAS_TIP || func == (int)BjgFunc.BJG_JUDGE_ALL_HAS_TIP) && _judgeSection.Count == 2;
            float top = tip ? _judgeSection.Min() : float.MinValue;
            float bottom = tip ? _judgeSection.Max() : float.MaxValue;
            List<CPstSectData> sects = PstData.PstFileData.SectData;
            for (int s = cur ? CurSectNo : 0; s < (cur ? CurSectNo + 1 : sects.Count); s++)
            {
                CPstStandardJudge judge = sects[s].StandardJudge;
                List<float> v = PstData.GetVData(s), a = PstData.GetADbData(s), psd = PstData.GetPSDData(s), f = PstData.GetFData(s);
                sects[s].DefectList.Clear();
                CPstDefect defect = null;
                for (int i = 0; i < sects[s].Points.Count; i++)
                {
                    CPstPointData point = sects[s].Points[i];
                    bool bad = point.Effectived && point.DestDepth >= top && point.DestDepth <= bottom
                        && (v[i] < judge.VC || a[i] < judge.AC || judge.VisiblePSD && psd[i] > judge.PSD || judge.VisibleHF && f[i] < judge.HF);
                    if (bad && defect == null)
                    {
                        defect = new CPstDefect(0f) { StartDepth = point.DestDepth, EndDepth = point.DestDepth };
                        sects[s].DefectList.Add(defect);
                    }
                    else if (bad)
                    {
                        defect.StartDepth = Math.Min(defect.StartDepth, point.DestDepth);
                        defect.EndDepth = Math.Max(defect.EndDepth, point.DestDepth);
                    }
                    else
                    {
                        defect = null;
                    }
                }
            }
            PstData.PstFileData.JudgeFile = true;
        }

        /// <summary>
        /// Shifts the waves and first arrivals of each section whose TimeAmend changed from
        /// preTimeAmend: a larger correction moves them earlier by whole samples.
        /// </summary>
        public void ModifyWave(List<float> preTimeAmend)
        {
            for (int s = 0; s < TimeAmend.Count; s++)
            {
                int shift = (int)Math.Round((TimeAmend[s] - preTimeAmend[s]) / SampleInterval);
                if (shift == 0)
                    continue;
                foreach (CPstPointData point in PstData.PstFileData.SectData[s].Points)
                {
                    int len = point.Data.Count;
                    point.Data = Enumerable.Range(shift, len).Select(i => i >= 0 && i < len ? point.Data[i] : 0f).ToList();
                    point.FirstTimeIndex -= shift;
                    point.FirstAmpIndex -= shift;
                }
                _waveShift[s] += shift;
                PstData.CalAllStandard(PstData.PstFileData.SectData[s]);
            }
        }

        /// <summary>
        /// Puts the section's waves back as loaded and undoes the shift of its first arrivals.
        /// </summary>
        public void RecoverWave(int sectNo)
        {
            foreach (CPstPointData point in PstData.PstFileData.SectData[sectNo].Points)
            {
                point.Data = new List<float>(point.BackupData);
                point.FirstTimeIndex += _waveShift[sectNo];
                point.FirstAmpIndex += _waveShift[sectNo];
            }
            _waveShift[sectNo] = 0;
            PstData.CalAllStandard(PstData.PstFileData.SectData[sectNo]);
        }

        /// <summary>
        /// Adds to each point's pipe spacing (mm) a correction going from start at the section's
        /// shallowest point to end at its deepest, in proportion to depth.
        /// </summary>
        public bool LineTiltAmend(int sectNo, float start, float end)
        {
            return SetTiltAmend(sectNo, new CPstTiltAmend { IsTiltAmend = true, TiltStart = start, TiltEnd = end }, false);
        }

        /// <summary>
        /// As LineTiltAmend, with the correction growing with the square of the relative depth.
        /// </summary>
        public bool NoLineTiltAmend(int sectNo, float start, float end)
        {
            return SetTiltAmend(sectNo, new CPstTiltAmend { IsTiltAmend = true, TiltStart = start, TiltEnd = end }, true);
        }

        public void RepealTiltAmend(int sectNo)
        {
            SetTiltAmend(sectNo, new CPstTiltAmend(), false);
        }

        /// <summary>
        /// Replaces the section's tilt correction; false, changing nothing, for a section that
        /// does not exist or a spacing that would not stay positive.
        /// </summary>
        private bool SetTiltAmend(int sectNo, CPstTiltAmend tilt, bool noLine)
        {
            if (sectNo < 0 || sectNo >= TiltAmend.Length)
                return false;
            List<CPstPointData> points = PstData.PstFileData.SectData[sectNo].Points;
            float top = points.Select(p => p.DestDepth).DefaultIfEmpty().Min();
            float bottom = points.Select(p => p.DestDepth).DefaultIfEmpty().Max();
            List<float> spacing = new List<float>();
            foreach (CPstPointData point in points)
            {
                float t = bottom > top ? (point.DestDepth - top) / (bottom - top) : 0f;
                spacing.Add(point.PipeSpacing - TiltValue(TiltAmend[sectNo], _tiltNoLine[sectNo], t) + TiltValue(tilt, noLine, t));
            }
            if (spacing.Any(s => !(s > 0)))
                return false;
            SaveOperate();
            for (int i = 0; i < points.Count; i++)
                points[i].PipeSpacing = spacing[i];
            TiltAmend[sectNo] = tilt;
            _tiltNoLine[sectNo] = noLine;
            PstData.CalAllStandard(PstData.PstFileData.SectData[sectNo]);
            return true;
        }

        private static float TiltValue(CPstTiltAmend tilt, bool noLine, float t)
        {
            return tilt.IsTiltAmend ? tilt.TiltStart + (tilt.TiltEnd - tilt.TiltStart) * (noLine ? t * t : t) : 0f;
        }

        /// <summary>
        /// Moving average over UIParam.CurveSmooth points centred on each point, fewer at the ends.
        /// </summary>
        public void CurveSmooth(ref List<float> data)
        {
            int n = UIParam.CurveSmooth;
            if (n <= 1)
                return;
            List<float> src = data;
            data = src.Select((x, i) => src.Skip(Math.Max(0, i - n / 2)).Take(Math.Min(i - n / 2 + n, n)).Average()).ToList();
        }
    }
}
