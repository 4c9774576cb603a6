/*
 * Counts the pages a report needs and then prints it or shows it in a maximized preview, reading
 * its options from LayoutArgs and its sections from _controller. Output always calls calPageCount
 * first, which rebuilds _pageCount and _dataSeq with one code per page in a fixed order: 1
 * summary, 2 wave list, 3 data table, 4 grey scale. The page math depends on _minDepth from
 * getMinDepth and _sectCnt from calPageCount, so both must be current before getSectDivide or
 * getWavePageCnt runs. Layout settings are stored as binary files beside the program, and reading
 * them goes through a binder that limits which types a file may restore. The remaining methods
 * sort wave file names and pass Word export requests on to their _Do methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Printing;
using System.Runtime.Serialization;
using TorleRo.Algorithm;
using TorleRo.pstReport;
using System.IO;

namespace TorleRo.pstReport
{
    public partial class CPSTReport
    {
        //页尾
        public void AppendReportFooter(string text, ETextAlign align, int size, bool show)
        {
            // Replaces the whole footer object, so no earlier footer setting survives.
            LayoutArgs.Footer = new SReportHeaderBottom(text, align, size, show);
        }

        //页码
        public void AppendReportPageNum(ETextAlign align, int style, bool show)
        {
            // Replaces the page-number settings the same way.
            LayoutArgs.PageNum = new SReportPageNum(align, style, show);
        }

        //输出
        public void Output(bool print)
        {
            // With no enabled section or no shown report part the count stays 0, and nothing is
            // printed or previewed.
            calPageCount();
            if (_pageCount == 0) return;
            try
            {
                if (print)
                {
                    // Binding the document first makes the printer chosen in the dialog apply to
                    // _printDoc.
                    _printDlg.Document = _printDoc;
                    DialogResult result = _printDlg.ShowDialog();
                    if (result == System.Windows.Forms.DialogResult.OK)
                    {
                        // Printing happens only on OK; any other result leaves the report
                        // unprinted.
                        _printDoc.Print();
                    }
                }
                else
                {
                    _printPrevDlg.WindowState = System.Windows.Forms.FormWindowState.Maximized;
                    // Zoom is set on every call, so the preview always opens at _zoomFactor.
                    _printPrevDlg.PrintPreviewControl.Zoom = _zoomFactor;
                    _printPrevDlg.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                // Any exception from the dialogs or from printing ends here as an error box with
                // its message appended, and Output itself does not throw.
                MessageBox.Show(TorleRo.Properties.Resources.CPSTReport_Output_0 + ex.Message, TorleRo.Properties.Resources.GarneNix_ErrorInfo, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Opens a saved report with the program the system gives its type, or starts a host
        /// program (the calculator, the browser). Mono starts only executables so and throws for
        /// a document, and where the host program is missing: nothing is opened then.
        /// </summary>
        internal static void openReport(string fileName)
        {
            try
            {
                System.Diagnostics.Process.Start(fileName);
            }
            catch (System.ComponentModel.Win32Exception)
            {
            }
        }

        /// <summary>
        /// Returns how many depth slices the current section is split into. It takes the span from
        /// the section's DestStartDepth down to _minDepth, divides it by getMperPage(LayoutArgs, 0)
        /// and rounds up. getWavePageCnt multiplies its page count by this value.
        /// </summary>
        private int getSectDivide()
        {
            int scepDivide = 1;
            // _minDepth is refreshed first because the span depends on it.
            getMinDepth();
            // A depth-per-page of 0 would divide by zero, so one slice is returned instead.
            if (getMperPage(LayoutArgs, 0) == 0)
            {
                return scepDivide;
            }
            scepDivide = (int)System.Math.Ceiling((_controller.ListSectData[_controller.CurSectNo].SectInfo.DestStartDepth - _minDepth) / getMperPage(LayoutArgs, 0));
            return scepDivide;
        }

        /// <summary>
        /// Sets _minDepth to 0 when option.showNothing is set. Otherwise it starts from the current
        /// section's DestStartDepth and lowers it to the DestDepth of the last point of every
        /// enabled section that has points. Disabled or empty sections have no effect, and the
        /// result never exceeds the current start depth.
        /// </summary>
        private void getMinDepth()
        {
            if (LayoutArgs.option.showNothing)
            {
                _minDepth = 0;
            }
            else
            {
                _minDepth = _controller.ListSectData[_controller.CurSectNo].SectInfo.DestStartDepth;
                for (int i = 0; i < _controller.ListSectData.Count; i++)
                {
                    if (_controller.ListSectData[i].SectInfo.Enable)
                    {
                        if (_controller.ListSectData[i].Points.Count() > 0)
                        {
                            _minDepth = System.Math.Min(_minDepth, _controller.ListSectData[i].Points.Last().DestDepth);
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Gives the pages needed by one wave-style part: enabled sections divided by sections per
        /// page, rounded up, times the depth slices. Example: 5 sections, getWavePerPage 2 and
        /// getSectDivide 2 give ceil(2.5) = 3, then 3 * 2 = 6 pages.
        /// </summary>
        private int getWavePageCnt()
        {
            int sectnum = _controller.ListSectInfo.Count;
            // _sectCnt is the enabled-section count set in calPageCount, so this method only gives
            // the right result after that count.
            sectnum = _sectCnt;
            int pageCnt = 0;
            pageCnt = (int)System.Math.Ceiling((1.0 * sectnum) / getWavePerPage(LayoutArgs));
            pageCnt *= getSectDivide();
            return pageCnt;
        }

        private void calPageCount()
        {
            // Every call starts from empty state, so calling it again does not add pages twice.
            _pageCount = 0;
            _dataSeq.Clear();
            getMinDepth();
            _sectCnt = 0;
            _sectList.Clear();
            // Only sections with Enable set are counted, and their SectNo values go to _sectList
            // in list order.
            for (int i = 0; i < _controller.ListSectInfo.Count; i++)
            {
                if (_controller.ListSectInfo[i].Enable)
                {
                    _sectList.Add(_controller.ListSectInfo[i].SectNo);
                }
            }
            _sectCnt = _sectList.Count;
            // Parts are appended in this order, which fixes the order of codes in _dataSeq.
            if (LayoutArgs.dataSummary.show)
            {
                for (int j = 0; j < getWavePageCnt(); j++)
                {
                    _pageCount++;
                    _dataSeq.Add(1);
                }
            }
            if (LayoutArgs.dataWaveList.show)
            {
                for (int j = 0; j < getWavePageCnt(); j++)
                {
                    _pageCount++;
                    _dataSeq.Add(2);
                }
            }
            if (LayoutArgs.dataTable.show)
            {
                // The data table's row spacing is Gap divided by 1000, and itemCnt is the depth
                // span measured in those rows.
                float itemDist = _controller.PrjCfg.SampleInfo.Gap / 1000f;
                float itemCnt = (_controller.ListSectData[_controller.CurSectNo].SectInfo.DestStartDepth - _minDepth) / itemDist;
                // Rounding to two places before Floor keeps a quotient such as 9.999 from being
                // cut to 9: it becomes 10.00 and floors to 10.
                itemCnt = (float)System.Math.Round(itemCnt, 2);
                int totalCnt = (int)System.Math.Floor(itemCnt);      //结果为深度间隔的数量		
                _curDataTableIndex = 0;
                _curDataTableCount = 0;
                _curTabItemHeight = 0;
                // Sections per table page are kept between 1 and 3: a getWavePerPage of 4 gives 3,
                // and one of 0 gives 1.
                int pageMaxSectCnt = System.Math.Min(getWavePerPage(LayoutArgs), 3);
                pageMaxSectCnt = System.Math.Max(pageMaxSectCnt, 1);
                _everPageSectCnt = pageMaxSectCnt;
                // Adds 3 rows for every block of _everPageTableColumn rows. Example: 50 rows with
                // _everPageTableColumn 20 give ceil(2.5) = 3 blocks, so 50 + 9 = 59.
                totalCnt += (int)System.Math.Ceiling(1.0 * totalCnt / _everPageTableColumn) * 3;
                if (LayoutArgs.dataTable.showStatistic)
                {
                    // The statistic block adds a fixed 8 rows.
                    totalCnt += 8;
                }
                // The outer loop runs once per group of up to _everPageSectCnt sections, and the
                // inner loop adds ceil(totalCnt / _everPageTableColumn) pages per group. Example:
                // 59 rows at 20 per page, with 5 sections in groups of 3, give 2 groups of 3
                // pages, so 6 table pages.
                for (int j = 0; j < (int)System.Math.Ceiling(1.0f * _sectCnt / _everPageSectCnt); j++)
                {
                    for (int k = 0; totalCnt - k * _everPageTableColumn > 0; k++)
                    {
                        _pageCount++;
                        _curDataTableCount++;
                        _dataSeq.Add(3);
                    }
                }
            }
            if (LayoutArgs.dataGreyScale.show)
            {
                for (int j = 0; j < getWavePageCnt(); j++)
                {
                    _pageCount++;
                    _dataSeq.Add(4);
                }
            }
        }
        #region 报表样式
        //读取报表风格
        public static bool ReadReportLayout(out CReportLayoutArgs layoutArgs, string fname)
        {
            // fname is appended directly to the application base directory, so it must be a
            // relative path.
            string fileName = AppDomain.CurrentDomain.BaseDirectory + fname;
            // A missing file returns false without any message.
            if (!File.Exists(fileName))
            {
                layoutArgs = null;
                return false;
            }
            try
            {
                IFormatter formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                // The binder refuses any type outside the allowed set, so such a file fails with
                // an error box instead of being restored.
                formatter.Binder = new LayoutBinder();
                using (FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read))
                {
                    // The as cast leaves layoutArgs null when the file holds a different allowed
                    // type, and the method still returns true, so callers check the result for
                    // null.
                    layoutArgs = formatter.Deserialize(fs) as CReportLayoutArgs;
                    fs.Close();
                }
            }
            catch (Exception ex)
            {
                // Any read or binding error is shown to the user and reported as false with a null
                // result.
                MessageBox.Show(TorleRo.Properties.Resources.CPSTReport_1 + ex.Message, TorleRo.Properties.Resources.TitlePrompt, MessageBoxButtons.OK, MessageBoxIcon.Error);
                layoutArgs = null;
                return false;
            }
            return true;
        }

        //保存报表风格
        public static bool SaveReportLayout(CReportLayoutArgs layoutArgs, string fname)
        {
            // Uses the same path rule as ReadReportLayout, so both methods reach the same file for
            // the same fname.
            string fileName = AppDomain.CurrentDomain.BaseDirectory + fname;
            try
            {
                IFormatter formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                // FileMode.Create replaces an existing file of that name.
                FileStream fs = new FileStream(fileName, FileMode.Create, FileAccess.Write);
                formatter.Serialize(fs, layoutArgs);
                fs.Close();
            }
            catch (Exception ex)
            {
                // A failure is shown to the user and returned as false.
                MessageBox.Show(TorleRo.Properties.Resources.CPSTReport_11 + ex.Message, TorleRo.Properties.Resources.TitlePrompt, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return true;
        }

        //报表风格文件只允许还原程序自身及基础类型
        private sealed class LayoutBinder : SerializationBinder
        {
            /// <summary>
            /// Resolves the name without throwing and then checks it. An unknown or disallowed type
            /// raises SerializationException with the type name, which ReadReportLayout shows as an
            /// error.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
            {
                Type type = Type.GetType(typeName + ", " + assemblyName, false);
                if (type == null || !isAllowed(type))
                {
                    throw new SerializationException(typeName);
                }
                return type;
            }

            private static bool isAllowed(Type type)
            {
                // Arrays are judged by their element type, recursively, so int[][] passes just as
                // int does.
                if (type.IsArray) return isAllowed(type.GetElementType());
                // Each generic argument must pass on its own before the open definition is
                // checked. Example: List<List<string>> passes because string is allowed and List<>
                // comes from System.Collections.Generic in the core library.
                if (type.IsGenericType)
                {
                    foreach (Type arg in type.GetGenericArguments())
                    {
                        if (!isAllowed(arg)) return false;
                    }
                    type = type.GetGenericTypeDefinition();
                }
                // Delegates are refused before the assembly check, so even delegate types from
                // this program are rejected.
                if (typeof(Delegate).IsAssignableFrom(type)) return false;
                if (type.Assembly == typeof(CPSTReport).Assembly) return true;
                if (type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime)) return true;
                // Any type from the assembly that defines Color is allowed.
                if (type.Assembly == typeof(Color).Assembly) return true;
                return type.Namespace == "System.Collections.Generic" && type.Assembly == typeof(List<>).Assembly;
            }
        }
        #endregion

        #region 查出波形数据文件列表后，对其排序
        /// <summary>
        /// Sorts full paths by their names without extension. order[i] from
        /// CPSTAlgorithm.stringSort is the original index of the i-th item, and the paths are taken
        /// in that order. Null or empty input comes back unchanged.
        /// </summary>
        private string[] filenameSortByPileNo(string[] fileNames)
        {
            if (fileNames == null || fileNames.Length == 0) return fileNames;
            List<string> listFileName = new List<string>();
            for (int i = 0; i < fileNames.Length; i++)
            {
                listFileName.Add(Path.GetFileNameWithoutExtension(fileNames[i]));
            }
            int[] order = CPSTAlgorithm.stringSort(listFileName.ToArray());
            List<string> sortedFileNames = new List<string>();
            for (int i = 0; i < fileNames.Length; i++)
            {
                sortedFileNames.Add(fileNames[order[i]]);
            }
            return sortedFileNames.ToArray();
        }
        #endregion
        //输出文本
        public bool ExportWordMode(bool isDocX, string[] dataFileNames, String docFileName)
        {
            // Each ExportWordMode overload hands its file arguments to the matching _Do method and
            // returns that result.
            return ExportWordMode_Do(dataFileNames, docFileName);
        }
        public bool ExportWordMode1(bool isDocX, String filename, int mode)
        {
            return ExportWordMode1_Do(filename, mode);
        }
        public bool ExportWordMode2(bool isDocX, string[] dataFileNames, String docFileName)
        {
            return ExportWordMode2_Do(dataFileNames, docFileName);
        }
        public bool ExportWordMode3(bool isDocX, string[] dataFileNames, String docFileName)
        {
            return ExportWordMode3_Do(dataFileNames, docFileName);
        }
        public bool ExportWordMode4(bool isDocX, string[] dataFileNames, String docFileName)
        {
            return ExportWordMode4_Do(dataFileNames, docFileName);
        }
        public bool ExportWordMode5(bool isDocX, string[] dataFileNames, String docFileName)
        {
            return ExportWordMode5_Do(dataFileNames, docFileName);
        }
        public bool ExportWordMode6(bool isDocX, string[] dataFileNames, String docFileName)
        {
            return ExportWordMode6_Do(dataFileNames, docFileName);
        }
        public bool ExportWordMode61(bool isDocX, string[] dataFileNames, String docFileName)
        {
            return ExportWordMode61_Do(dataFileNames, docFileName);
        }
        public bool ExportWordMode7(bool isDocX, string[] dataFileNames, String docFileName)
        {
            return ExportWordMode7_Do(dataFileNames, docFileName);
        }
        public bool ExportWordMode8(bool isDocX, string[] dataFileNames, String docFileName)
        {
            return ExportWordMode8_Do(dataFileNames, docFileName);
        }
        public bool ExportWordMode8(int reportModel, CPstJobInfo jobInfo, string[] dataFileNames, String docFileName)
        {
            // These settings stay in LayoutArgs after the call, so later output also uses
            // comparison mode, two sections per page and the new margins.
            LayoutArgs.WaveViewTypeIndex = 0;//强制对比模式
            LayoutArgs.WavePerPageIndex = 2;//强制每页2个截面
            // Only case 0 runs an export, so any other reportModel returns false.
            bool result = false;
            switch (reportModel)
            {
                case 0://竖板
                    LayoutArgs.MarginLeft = 94;//左边距
                    LayoutArgs.MarginRight = 94;//右边距
                    LayoutArgs.MarginTop = 94;//上边距
                    LayoutArgs.MarginBottom = 94;//下边距
                    result = ExportWordMode8_Do(jobInfo, dataFileNames, docFileName);
                    break;
                case 1://横板
                    LayoutArgs.MarginLeft = 94;//左边距
                    LayoutArgs.MarginRight = 57;//右边距
                    LayoutArgs.MarginTop = 57;//上边距
                    LayoutArgs.MarginBottom = 57;//下边距
                    break;
            }
            return result;
        }
    }
}
