/*
 * Holds the report's settings objects. CReportLayoutArgs gathers paper size, margins, title,
 * header, footer, page number, table heads, a derived SReportLayout and one options object per
 * report part. ReadReportLayout and SaveReportLayout store it with BinaryFormatter, so every class
 * reachable from it must be marked Serializable. SReportLayout turns page size, font sizes and a
 * row count into fixed area widths and heights. FileSortInfo holds a name with an index, and
 * SCurveSummaryItem holds summary values.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using TorleRo.pstReport;
using System.Drawing;

namespace TorleRo.pstReport
{
    #region 文件查找

    [Serializable]
    public class FileSortInfo
    {
        public string fileName;
        public int sourIdx;

        public FileSortInfo(string name, int idx)
        {
            fileName = name;
            sourIdx = idx;
        }
    }
    #endregion

    #region 频谱和频率数据

    public struct SCurveSummaryItem
    {
        public int controlLad;		//控制层
        public float downAverage;	//序号１的频谱数据
        public float upAverage;		//序号２的频谱数据
        public int grade;		//Ｎ级区
        public int seq;		//是否为组层
        public SCurveSummaryItem(int c, float d, float u, int g, int s)
        {
            controlLad = c;
            downAverage = d;
            upAverage = u;
            grade = g;
            seq = s;
        }
    }

    #endregion

    #region 报表数据结构

    [Serializable]
    public class SReportTitle
    {
        public string Text; //文本
        public int Size;    //文字大小

        public SReportTitle()
        {
        }
    }

    [Serializable]
    public class SReportHeaderBottom
    {
        public string Text; //文本
        public ETextAlign Align; //对齐方式
        public int Size;        //文字大小
        public bool Show;       //显示
        public SReportHeaderBottom()
        {
        }
        public SReportHeaderBottom(string text, ETextAlign align, int size, bool show)
        {
            Text = text;
            Align = align;
            Size = size;
            Show = show;
        }
        /// <summary>
        /// A header or footer built from a flag alone gets empty text, centered alignment and size
        /// 12.
        /// </summary>
        public SReportHeaderBottom(bool show)
        {
            Text = "";
            Align = ETextAlign.Center;
            Size = 12;
            Show = show;
        }
    }

    [Serializable]
    public class SReportPageNum
    {
        public ETextAlign Align;  //对齐方式
        public int Style;        //样式
        public bool Show;       //显示
        public SReportPageNum()
        {
        }
        public SReportPageNum(ETextAlign align, int style, bool show)
        {
            Align = align;
            Style = style;
            Show = show;
        }
    }

    [Serializable]
    public class SReportTableHead
    {
        public string tableName;  //表格名称
        public List<List<string>> headItem; //表格表头
        public List<List<string>> headItemVal; //表格表头值
        public SReportTableHead()
        {
            tableName = "";
            headItem = new List<List<string>>();
            headItemVal = new List<List<string>>();
        }
        public SReportTableHead(string name, List<List<string>> itme, int size)
        {
            tableName = name;
            // A null row list becomes an empty one.
            headItem = itme ?? new List<List<string>>();
            // The values get the same shape as the head, with every cell set to "0" in new lists:
            // 2 rows of 3 names give 2 rows of three "0" strings.
            headItemVal = headItem.ConvertAll(row => row.ConvertAll(item => "0"));
        }
    }

    [Serializable]
    public class SReportLayout
    {
        public int ReportWidth;             //报告有效打印宽度
        public int ReportHeight;            //报告有效打印高度
        public int ReportRows;              //报告头行数
        public int ReportCols;              //报告头列数

        public int TitleHeight;             //报告标题高度
        public int CellWidth;               //报告单元单元格宽度
        public int CellNameWidth;           //报告单元单元格名称宽度
        public int CellTextWidth;           //报告单元单元格文本宽度
        public int RowHeight;               //报告行高度
        public int SignHeight;              //报告签字栏高度
        public int CellsHeight;             //报告单元高度

        public int WaveHeight;              //波谱图高度
        public int ResultHeight;            //检测结果高度

        public int TitleSize;        //标题字体大小
        public int BodySize;         //报告字体大小

        public int WaveImgMargin;         //波图形图片大小

        /// <summary>
        /// Derives every size from the arguments with integer math. Example: width 700, height
        /// 1000, titleSize 16, bodySize 10 and rows 4 give TitleHeight 32, RowHeight 20, CellWidth
        /// 175, CellNameWidth 51, CellTextWidth 124, CellsHeight 80, WaveHeight 602 and
        /// ResultHeight 266.
        /// </summary>
        public SReportLayout(int width, int height, int titleSize, int bodySize, int rows)    //示波图默认大小
        {
            ReportRows = rows;//行数
            // Columns equal rows, so rows must not be 0, or the CellWidth division fails.
            ReportCols = rows;//列数
            WaveImgMargin = 10;//图片边缘大小

            ReportWidth = width;    //报告宽支
            ReportHeight = height;  //报告高

            TitleSize = titleSize;        //标题字体大小
            BodySize = bodySize;         //报告字体大小

            TitleHeight = titleSize * 2; //报告标题高
            RowHeight = bodySize * 2;          //报告行高
            CellWidth = ReportWidth / ReportCols; //报告单元宽
            // Dividing by 10 before multiplying truncates: 175 gives 17 * 3 = 51, not 52.
            CellNameWidth = CellWidth / 10 * 3;  //报告单元左侧栏宽
            CellTextWidth = CellWidth - CellNameWidth;//报告单元右侧栏宽
            CellsHeight = ReportRows * RowHeight;     //报告单元高
            SignHeight = RowHeight;                   //报告签字栏高

            // The wave area takes 70 percent of what is left after the title, cells and sign row,
            // truncated to a multiple of 7: 868 gives 86 * 7 = 602.
            WaveHeight = (ReportHeight - TitleHeight - CellsHeight - SignHeight) / 10 * 7;	//波谱图高
            // Because SignHeight equals RowHeight, (ReportRows + 1) * RowHeight covers the cells
            // plus the sign row, so the result area gets whatever the wave area leaves: 868 - 602
            // = 266.
            ResultHeight = ReportHeight - TitleHeight - (ReportRows + 1) * RowHeight - WaveHeight; //检测结果高
        }
    }

    /// <summary>
    /// calPageCount reads the show flags of dataSummary, dataWaveList, dataTable and dataGreyScale
    /// to decide which parts get pages.
    /// </summary>
    [Serializable]
    public class CReportLayoutArgs
    {
		//纸张信息
		public int PaperWidth;
		public int PaperHeight;
		public int MarginLeft;
		public int MarginRight;
		public int MarginTop;
		public int MarginBottom;
        
        public SReportTitle Title; // 标题
        public SReportHeaderBottom Header; //页头
        public SReportHeaderBottom Footer;  //页尾
        public SReportPageNum PageNum;  //页码

        public int tabIdx;    //表头索引
        public List<SReportTableHead> tableHead; //表头容器

        public SReportLayout Layout; //格式布局

        //波形模式
        public int WaveViewTypeIndex = 0;
        //每页显示波形
        public int WavePerPageIndex = 3;
        //波形GREY印象密度
        public int WaveList_GreyDefinition = 0;

        #region 报表类型
        //批量判读报告
        public CPSTWaveList dataWaveList;
        //单位格式
        public CPSTUnitFormat unitformat;
        //波速数据表
        public CPSTDataTable dataTable;
        //辅助性检测结果
        public CPSTSummaryTable dataSummary;
        //灰度图
        public CPstGreyScale dataGreyScale;
        public CPSTSectionMap sectMap;
        /// <summary>
        /// option.showNothing makes getMinDepth use 0 as the minimum depth.
        /// </summary>
        public CPSTOption option;
        //F频段折线图 宽度自适应选中
        public bool OneSecWidthAdapt = false;

        //F频段折线图 判读线是否镜像
        public bool JudgeLine = false;
        #endregion
    }
    //辅助检测结果
    [Serializable]
    public class CPSTSummaryTable
    {
        //v折线图
        public bool show;
        public bool showVH;
        public bool showAH;
        public bool showPSDH;
        public bool showFH;
        public bool showKH;

        //缺陷提示
        public bool showDefect;
        public bool showSEDepth;
        public bool showSPSDStatic;

        public int VLineWidth = 1;
        public int ALineWidth = 1;
        public int PSDLineWidth = 1;
        public int FLineWidth = 1;
        public int TblFontSize = 0;
        /// <summary>
        /// Each summary table gets its own head object with the defaults of CPSTWaveTblHead.
        /// </summary>
        public CPSTWaveTblHead TblHead = new CPSTWaveTblHead();
    }

    /// <summary>
    /// Holds four integer slots with defaults 0, 1, 4 and 5, which can also be reached by position
    /// through the indexer.
    /// </summary>
    [Serializable]
    public class CPSTWaveTblHead
    {
        public int Head0 = 0;
        public int Head1 = 1;
        public int Head2 = 4;
        public int Head3 = 5;

        /// <summary>
        /// Indexes 0 to 3 map to Head0 to Head3; any other index reads as 0, and writes to it are
        /// ignored.
        /// </summary>
        public int this[int index]
        {
            get
            {
                switch (index)
                {
                    case 0: return Head0;
                    case 1: return Head1;
                    case 2: return Head2;
                    case 3: return Head3;
                    default: return 0;
                }
            }
            set
            {
                switch (index)
                {
                    case 0: Head0 = value; break;
                    case 1: Head1 = value; break;
                    case 2: Head2 = value; break;
                    case 3: Head3 = value; break;
                    default: break;
                }
            }
        }
    }

    //波列图
    [Serializable]
    public class CPSTWaveList
    {
        public bool show;
    }

    //灰度图
    [Serializable]
    public class CPstGreyScale
    {
        public bool show;
    }

    //波速数据表
    [Serializable]
    public class CPSTDataTable
    {
        /// <summary>
        /// show adds data table pages in calPageCount.
        /// </summary>
        public bool show;
        /// <summary>
        /// showStatistic adds 8 rows to the table row count in calPageCount.
        /// </summary>
        public bool showStatistic;
        public bool showA;
        public bool showV;
        public bool showF;
        public bool showPSD;
        public bool showT;
    }

    #endregion
}
