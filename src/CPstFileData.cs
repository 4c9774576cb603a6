using System;
using System.Collections;
using System.Collections.Generic;
using TorleRo.Algorithm;

namespace TorleRo
{
    /// <summary>
    /// One loaded test file: its settings and sections, with the backup copies a PSS file carries.
    /// </summary>
    [Serializable]
    public class CPstFileData
    {
        public CPstCfg PstCfg = new CPstCfg();
        public CPstCfg bakPstCfg = new CPstCfg();
        public List<CPstSectData> SectData = new List<CPstSectData>();
        public List<CPstSectData> bakSectData = new List<CPstSectData>();
        /// <summary>
        /// Full path of the file.
        /// </summary>
        public string CurFileName = "";
        /// <summary>
        /// Full path without the extension.
        /// </summary>
        public string CurFilePath = "";
        public bool JudgeFile = false;
    }

    [Serializable]
    public class CPstCfg
    {
        public CPstFileInfo FileInfo = new CPstFileInfo();
        public CPstPrjCfg PrjCfg = new CPstPrjCfg();
    }

    [Serializable]
    public class CPstFileInfo
    {
        public string FileType = "";
        public string SoftName = "";
        public string FileVer = "";
        public string SoftVersion = "";
        public string FpgaVersion = "";
    }

    [Serializable]
    public class CPstPrjCfg
    {
        public CPstJobInfo JobInfo = new CPstJobInfo();
        public CPstSampleInfo SampleInfo = new CPstSampleInfo();
        public CPstSysAmend SysAmend = new CPstSysAmend();
        public CPstPulleyInfo PullInfo = new CPstPulleyInfo();
        public List<CPstChnnelInfo> ChInfoList = new List<CPstChnnelInfo>();
    }

    [Serializable]
    public class CPstJobInfo
    {
        public string PrjName = "", PileNO = "", SerialNo = "", DeviceNo = "", BasicInfoId = "";
        public string Longitude = "", Latitude = "", Company = "", Person = "", PrjAddress = "";
        public string Projector = "", Construction = "", Builder = "", Attorney = "", Supervisor = "";
        public string Certificate = "", Contract = "";
        /// <summary>
        /// Pile length, m.
        /// </summary>
        public float PileLen, PileD, PileD2, heightDiffer, TopElevation, BottomElevation;
        public DateTime TestTime = DateTime.Now, BuildingDate = DateTime.Now;
        public bool EnableUpload;
        public int PlatformType, PileShape, DesignStrength, Integrity, PileType, DirectionName;

        /// <summary>
        /// Takes the project-wide fields of src into this pile; the pile's own values stay.
        /// </summary>
        public void ReplacePublicParams(CPstJobInfo src)
        {
            PrjName = src.PrjName;
            PrjAddress = src.PrjAddress;
            Company = src.Company;
            Projector = src.Projector;
            Construction = src.Construction;
            Builder = src.Builder;
            Attorney = src.Attorney;
            Supervisor = src.Supervisor;
            Certificate = src.Certificate;
            Contract = src.Contract;
        }
    }

    [Serializable]
    public class CPstSampleInfo
    {
        public int PipeCnt, Angle, Standard, PsdUnit, TestMethod, SampleLength, PluseVoltage;
        public int SetRelayAfterTime, SetRelayPreTime, TestItem, JudgeType, EncoderConnectType;
        /// <summary>
        /// Gap in mm, SampleInterval in us.
        /// </summary>
        public float Gap, HighPass, LowPass, SampleInterval, PulseWidth;
        public bool DigitalFilter, WaveShowReverse;
    }

    [Serializable]
    public class CPstSysAmend
    {
        public float PipeOutD, PipeInD, ProbeOutD, WaterV, PipeV, AmendTime;
    }

    [Serializable]
    public class CPstPulleyInfo
    {
        public float PulleyD, LineD, Perimeter;
    }

    /// <summary>
    /// One sounding pipe.
    /// </summary>
    [Serializable]
    public class CPstChnnelInfo
    {
        public bool Enable;
        public int PipeIdx;
        public string PipeName = "";
        public float StartDepth, PlugDepth;
        public int ChLaunchStatus;
    }

    /// <summary>
    /// The settings of one section (one pipe pair).
    /// </summary>
    [Serializable]
    public class CPstSectInfo
    {
        public bool Enable;
        public int SectNo;
        /// <summary>
        /// mm.
        /// </summary>
        public float PipeSpacing, Delay;
        public int Gain;
        public float SysDelay;
        public int SampleLength;
        public int SourNO, DestNO;
        public float SourStartDepth, DestStartDepth;
        public string SectName = "";
        public int JudgeType;
        public float JudgeLiminalVal;

        /// <summary>
        /// A section that was not enabled holds no data.
        /// </summary>
        public bool Empty
        {
            get { return !Enable; }
        }
    }

    [Serializable]
    public class CPstSectData
    {
        public CPstSectInfo SectInfo = new CPstSectInfo();
        public List<CPstPointData> Points = new List<CPstPointData>();
        public List<CPstDefect> DefectList = new List<CPstDefect>();
        public CPstStandardJudge StandardJudge = new CPstStandardJudge();
    }

    /// <summary>
    /// One measuring point and its wave.
    /// </summary>
    [Serializable]
    public partial class CPstPointData
    {
        public bool Effectived = true;
        public int Index;
        /// <summary>
        /// m.
        /// </summary>
        public float SourDepth, DestDepth;
        /// <summary>
        /// PipeSpacing in mm, SampleInterval in us.
        /// </summary>
        public float PipeSpacing, SampleInterval;
        public int FirstTimeIndex, FirstAmpIndex;
        public float FirstAmpVal;
        public int Gain;
        public float Delay;
        public List<float> Data = new List<float>();
        /// <summary>
        /// The wave as loaded.
        /// </summary>
        public List<float> BackupData = new List<float>();
    }

    [Serializable]
    public class CPstDefect
    {
        public EDefectType Type = EDefectType.Defect;
        public EDefectGrade Grade = EDefectGrade.Common;
        public float StartDepth, EndDepth;
        public string Desc = "";

        public CPstDefect(float depth)
        {
            StartDepth = depth;
            EndDepth = depth;
        }
    }

    /// <summary>
    /// The criteria of one section.
    /// </summary>
    [Serializable]
    public partial class CPstStandardJudge
    {
        public bool IsManualVC, IsManualAC, IsManualPSD, IsManualHF, IsJoinCal;
        public float StandradVC, ManualVC, StandradAC, ManualAC, StandradPSD, ManualPSD, StandradHF, ManualHF;
        public float SingleSectStandradVc, SingleSectManualVc;
        public int ListWaveAmpFactor;
    }

    [Serializable]
    public class CPstTiltAmend
    {
        public bool IsTiltAmend;
        public float TiltStart, TiltEnd;
    }

    /// <summary>
    /// The values of the point under the cursor.
    /// </summary>
    public class AnaInfo
    {
        public float Time, Speed, High, AmpValue, Freq, Gain, VCritical, ACritical, FCritical;
    }

    public static class PSTConstant
    {
        /// <summary>
        /// Bound of a sample: 2048 * 4.
        /// </summary>
        public static readonly float MaxPointVal = 8192f;
        public static readonly float AdjustParam = ConstantVal.AdjustParam;
    }

    /// <summary>
    /// Test standards, index = SampleInfo.Standard.
    /// </summary>
    public class StandardNameList
    {
        public Hashtable ht = new Hashtable();

        /// <summary>
        /// Name and critical-value class of each standard, index = SampleInfo.Standard.
        /// </summary>
        internal static readonly (string Name, CPSTStandard Judge)[] Standards =
        {
            ("CECS21-2000", new CStandard_CECS21_2000()),
            ("JGJ106-2003", new CStandard_JGJ106_2003()),
            ("JGJ106-2014", new CStandard_JGJ106_2014()),
            ("DBJ15-60-2008", new CStandard_DBJ15_60_2008()),
            ("DGJ08-218-2003", new CStandard_DGJ08_218_2003()),
            ("SJG09-2015", new CStandard_SJG09_2015()),
            ("TB10218-2008", new CStandard_TB10218_2008()),
            ("JTG F81-01-2004", new Standard_JTGF81012004()),
        };

        public StandardNameList()
        {
            for (int i = 0; i < Standards.Length; i++)
            {
                ht.Add(i, Standards[i].Name);
            }
        }
    }
}
