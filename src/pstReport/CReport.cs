/*
 * Plain serializable data holders for a pile test report: number formatting and layout options,
 * section-map parameters, and per-pile records. The record constructors fill itemNames with label
 * strings from Resources in a fixed order. A label's meaning comes only from its position in the
 * list, so the order of the Add calls is part of each record's layout. Section-level values live
 * in arrays that start null. Two small enums give text alignment and the A4 paper size in
 * millimetres.
 */
using System;
using System.Collections.Generic;
using System.Resources;
using TorleRo.Properties;
using TorleRo.pstWave;

namespace TorleRo.pstReport
{
    /// <summary>
    /// The Places fields count digits after the decimal point: the velocity value, deviation and
    /// dispersion default to two, and the amplitude ones to zero.
    /// </summary>
    [Serializable]
    public class CPSTUnitFormat
    {
        public int WaveVelocityUnit = 0;
        public int SndVelPlaces = 2; // m/s小数点
        public int SndVelStdDevPlaces = 2; //声速方差小数点
        public int SndVelDispersionPlaces = 2;// 声速离散系数小数点
        public int DispersionCoefficient = 0;
        public int AmpDecPlaces = 0;
        public int AmpStdDev = 0;
        public int AmpDispersionPlaces = 0;
    }
    /// <summary>
    /// channelNames starts as an empty list rather than null, while compassStart and compassEnd
    /// start null until assigned.
    /// </summary>
    [Serializable]
    public class CPSTSectionMap
    {
        public bool show; // 两声测管桩身混凝土质量分布曲线图绘制 
        public int showType;//间距类型 
        public int pipeCnt; // 桩身混凝土区域个数，即声测管个数 
        public int pileShape = 0;
        public int angle; // 角度 
        public List<string> channelNames = new List<string>();//通道名称 
        public string compassStart;//开始方位 
        public string compassEnd; // 结束方位 
        public int directionNameIndex;//方位名称
    }
    /// <summary>
    /// showNothing, printWaveListHor and showZeroWave default to true, EmptyShow and deviceLock to
    /// false, and SoftName and FileType start as empty strings rather than null.
    /// </summary>
    [Serializable]
    public class CPSTOption
    {
        public int mPerPage = 0; // 一页打印报告的个数 
        public int sectCntPerPage = 3; // 检测剖面声速声幅曲线报告每页桩剖面数 
        public bool showNothing = true; // 单孔检测剖面声速曲线时是否都显示 
        public bool printWaveListHor = true; // 报告中波形是横向打印还是纵向打印 
        public bool showZeroWave = true; // 报告中波形图：是否从0线开始 
        public bool EmptyShow = false;
        public bool deviceLock = false;
        public string SoftName = "";
        public string FileType = "";                  //表格格式

    }
    [Serializable]
    public class CPSTWordDesignAndBuildInfo
    {
        public string pileNo;
        public int PileShape;   
        public float pileD;
        public float pileD2;
        public float pileLen;
        public float topElevation;      // 桩顶标高
        public string tense;
        public float bearingCapacity;
        /// <summary>
        /// DateTime fields hold DateTime.MinValue until assigned, so an unset date is not null and
        /// still formats as a date.
        /// </summary>
        public DateTime buildingDate;
        public DateTime testDate;
        public List<string> itemNames = new List<string>();

        /// <summary>
        /// Adds nine labels: resource entries _0 through _7 in order, then
        /// CPSTReport_SingleReport_6 last. Every new instance builds its own list, so editing one
        /// record's labels leaves the others untouched.
        /// </summary>
        public CPSTWordDesignAndBuildInfo()
        {
            itemNames.Add(Resources.CPSTWordDesignAndBuildInfo_0);
            itemNames.Add(Resources.CPSTWordDesignAndBuildInfo_1);
            itemNames.Add(Resources.CPSTWordDesignAndBuildInfo_2);
            itemNames.Add(Resources.CPSTWordDesignAndBuildInfo_3);
            itemNames.Add(Resources.CPSTWordDesignAndBuildInfo_4);
            itemNames.Add(Resources.CPSTWordDesignAndBuildInfo_5);
            itemNames.Add(Resources.CPSTWordDesignAndBuildInfo_6); 
            itemNames.Add(Resources.CPSTWordDesignAndBuildInfo_7);
            itemNames.Add(Resources.CPSTReport_SingleReport_6); 
        }
    }
    [Serializable]
    public class CPSTWordPileInteger
    {
        public string pileNo;
        public float pileLen;
        public int PileShape;
        public float pileD;
        public float pileD2; 
        /// <summary>
        /// The per-section arrays start null, so code that reads them has to allow for a record
        /// whose arrays were never assigned.
        /// </summary>
        public string[] sectNo = null;
        public float[] vAvg = null;
        public float[] vCritical = null;
        public float[] vStDev = null; // [pipeCnt-1]
        public float[] vCV = null;
        public float[] aAvg = null;
        public float[] aCritical = null;
        public float[] aStDev = null; // [pipeCnt-1]
        public string description;
        public string type;
        public List<string> itemNames = new List<string>();

        /// <summary>
        /// Adds fourteen labels. Here _3 comes before _2, unlike the design-info record. The
        /// Average, Critical and SD trio appears twice, first followed by CPSTWordPileInteger_7 and
        /// then by _8 and _9. The two trios match the two Avg, Critical and StDev array groups
        /// declared for v and a.
        /// </summary>
        public CPSTWordPileInteger()
        {
            itemNames.Add(Resources.CPSTWordDesignAndBuildInfo_0);
            itemNames.Add(Resources.CPSTWordDesignAndBuildInfo_1);
            itemNames.Add(Resources.CPSTWordDesignAndBuildInfo_3);
            itemNames.Add(Resources.CPSTWordDesignAndBuildInfo_2);
            itemNames.Add(Resources.CPSTReport_103);
            itemNames.Add(Resources.Fenrozo_String_Average);
            itemNames.Add(Resources.Fenrozo_String_Critical);
            itemNames.Add(Resources.Fenrozo_String_SD);
            itemNames.Add(Resources.CPSTWordPileInteger_7);
            itemNames.Add(Resources.Fenrozo_String_Average);
            itemNames.Add(Resources.Fenrozo_String_Critical);
            itemNames.Add(Resources.Fenrozo_String_SD);
            itemNames.Add(Resources.CPSTWordPileInteger_8);
            itemNames.Add(Resources.CPSTWordPileInteger_9);
        }
    }
    [Serializable]
    public class CPSTWordTrafficSummary
    {
        public string prjName;
        public string pileNo;
        public DateTime buildingDate;
        public DateTime testDate;
        public float pileD;
        public int PileShape;
        public float pileD2;
        public float pileLen;
        public float vAvg;
        public float aAvg;
        public string description;
        public string type;
        public List<string> itemNames = new List<string>();

        /// <summary>
        /// Adds ten labels. Most are reused from the other records, with SingleReport_9 and
        /// SingleReport_6 placed between _1 and _2, and CPSTWordPileInteger_9 closing the list.
        /// </summary>
        public CPSTWordTrafficSummary()
        {
            itemNames.Add(Resources.CPSTWordDesignAndBuildInfo_0);
            itemNames.Add(Resources.CPSTWordDesignAndBuildInfo_1);
            itemNames.Add(Resources.CPSTReport_SingleReport_9);
            itemNames.Add(Resources.CPSTReport_SingleReport_6);
            itemNames.Add(Resources.CPSTWordDesignAndBuildInfo_2);
            itemNames.Add(Resources.CPSTWordDesignAndBuildInfo_3);
            itemNames.Add(Resources.CPSTWordTrafficSummary_11);
            itemNames.Add(Resources.CPSTWordTrafficSummary_12);
            itemNames.Add(Resources.CPSTWordTrafficSummary_13);
            itemNames.Add(Resources.CPSTWordPileInteger_9);
        }
    }
    [Serializable]
    public class CPSTSinglePileReport
    {
        public string prjName;
        public string pileNo;
        public string company;
        public string person;
        public DateTime testDate;
        public string standard;
        public DateTime buildingDate;
        public string devSeries;
        public string pileShape;
        public string tense;
        public float pileLen;
        public float pileD;
        public float pileD2; 
        /// <summary>
        /// All three elevations start at 0, so an elevation that was never set cannot be told apart
        /// from a real zero.
        /// </summary>
        public float topElevation = 0; // 桩顶高程(相对)
        public float bottomElevation = 0; // 桩底高程
        public float curTopElevation = 0; // 当前剖面图桩顶高程 
        /// <summary>
        /// These arrays start null, and sectMapParam below has no initializer either, so all of
        /// them need assigning before a report is built from this record.
        /// </summary>
        public string[] sectNo = null;
        public float[] sectPipeSpacing = null;//剖面对应声测管之间的平均距离
        public float[] vAvg = null;//该剖面上对应的声测管之间的平均声速 
        public float[] aAvg = null;//该剖面上对应的声测管之间的平均声幅 
        public float[] vCritical = null;
        public float[] aCritical = null;
        public CPSTSectionMap sectMapParam;
        public string results;
    }

    /// <summary>
    /// The explicit values 0 to 2 keep stored or cast integers stable if members are reordered.
    /// </summary>
    public enum ETextAlign
    {
        Left = 0,
        Center = 1,
        Right =2,
    }
    /// <summary>
    /// The values are the A4 sheet size in millimetres, 210 by 297; cast to int to use them as
    /// numbers.
    /// </summary>
    public enum EA4Paper
    {
        Width = 210,
        Height = 297
    }
    /// <summary>
    /// As a struct it is copied on assignment, and its default instance has a null imgName and zero
    /// width and height.
    /// </summary>
    public struct SCurveImageInfo
    {
        /// <summary>
        /// 图片名称，包含路径
        /// </summary>
        public string imgName;
        /// <summary>
        /// 图片宽度
        /// </summary>
        public int width;
        /// <summary>
        /// 图片高度
        /// </summary>
        public int height;
    }
}
