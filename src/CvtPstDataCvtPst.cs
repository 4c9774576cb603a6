/*
 * Builds an in-memory test record from an XML document and a companion binary sample file.
 * ReadData walks the root "pst" element's fileInfo, jobSetting, deviceInfo and sect children in
 * that order. It fills file details, sample settings, job and pile data, device corrections,
 * channels and section settings. It then pairs each enabled sectData node with the next enabled
 * sectInfo and loads every point's samples from FileName + "PSD" through ReadPstPointData. Xml
 * must be set by the constructor first, and each ReadData call replaces PstFileData; SaveToPss has
 * an empty body.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;

namespace TorleRo
{
    /// <summary>
    /// Class CvtPstDataCvtPst.
    /// Implements the <see cref="TorleRo.CvtPstDataBase" />
    /// </summary>
    /// <seealso cref="TorleRo.CvtPstDataBase" />
    public class CvtPstDataCvtPst : CvtPstDataBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CvtPstDataCvtPst" /> class.
        /// </summary>
        /// <param name="xml">The XML.</param>
        public CvtPstDataCvtPst(XmlDocument xml)
        {
            // ReadData queries this document, so it must be assigned before any read.
            this.Xml = xml;
        }

        /// <summary>
        /// Reads the pst file.
        /// </summary>
        /// <returns><c>true</c> if the data was read;
        ///  <c>false</c> if the root node or the point data file is missing.</returns>
        public override bool ReadData()
        {
            // A fresh result object replaces any earlier one before parsing starts, and it is
            // assigned even when the root is missing and false is returned.
            this.PstFileData = new CPstFileData();
            // Run against the document node, this selects only a root element named "pst"; when
            // there is none, the method skips everything and returns false.
            var pst = Xml.SelectSingleNode("pst");
            if (pst != null)
            {
                // None of these four nodes is checked for null; a missing one makes a later member
                // access throw, and the catch block logs and rethrows it.
                XmlNode fileInfo = pst.SelectSingleNode("fileInfo");
                XmlNode jobSetting = pst.SelectSingleNode("jobSetting");
                XmlNode deviceInfo = pst.SelectSingleNode("deviceInfo");
                XmlNode sect = pst.SelectSingleNode("sect");

                try
                {
                    #region 文件信息

                    CPstFileInfo pstFileInfo = PstFileData.PstCfg.FileInfo;

                    // The null-conditional and ?? pair turns a missing element into an empty
                    // string rather than null.
                    pstFileInfo.FileType = fileInfo.SelectSingleNode("fileType")?.InnerText.Trim() ?? "";
                    pstFileInfo.FileVer = fileInfo.SelectSingleNode("fileVer")?.InnerText.Trim() ?? "";
                    pstFileInfo.SoftName = fileInfo.SelectSingleNode("softName")?.InnerText.Trim() ?? "";
                    pstFileInfo.SoftVersion = fileInfo.SelectSingleNode("softVersion")?.InnerText.Trim() ?? "";
                    pstFileInfo.FpgaVersion = fileInfo.SelectSingleNode("fpgaVersion")?.InnerText.Trim() ?? "";

                    #endregion

                    #region 工程配置

                    CPstSampleInfo sampleInfo = this.PstFileData.PstCfg.PrjCfg.SampleInfo;
                    // Convert.ToInt32 and Convert.ToSingle return 0 for a null string, so a
                    // missing numeric element yields 0. Non-numeric text throws FormatException,
                    // and ToSingle parses with the current thread culture.
                    sampleInfo.Standard = Convert.ToInt32(jobSetting.SelectSingleNode("standard")?.InnerText.Trim());
                    sampleInfo.Gap = Convert.ToSingle(jobSetting.SelectSingleNode("move")?.InnerText.Trim());
                    sampleInfo.TestMethod =
                        Convert.ToInt32(jobSetting.SelectSingleNode("testMode")?.InnerText.Trim());
                    sampleInfo.HighPass =
                        Convert.ToSingle(jobSetting.SelectSingleNode("highPass")?.InnerText.Trim());
                    sampleInfo.LowPass = Convert.ToSingle(jobSetting.SelectSingleNode("lowPass")?.InnerText.Trim());
                    // True only when the text is exactly "1"; a missing element gives null, which
                    // compares unequal, so the flag is false.
                    sampleInfo.DigitalFilter = jobSetting.SelectSingleNode("digitalFilter")?.InnerText.Trim() == "1";
                    sampleInfo.SampleInterval =
                        Convert.ToSingle(jobSetting.SelectSingleNode("interval")?.InnerText.Trim());
                    sampleInfo.SampleLength =
                        Convert.ToInt32(jobSetting.SelectSingleNode("sampleLength")?.InnerText.Trim());
                    sampleInfo.PulseWidth =
                        Convert.ToSingle(jobSetting.SelectSingleNode("pulseWidth")?.InnerText.Trim());
                    sampleInfo.PluseVoltage =
                        Convert.ToInt32(jobSetting.SelectSingleNode("pluseVoltage")?.InnerText.Trim());
                    sampleInfo.TestItem = Convert.ToInt32(jobSetting.SelectSingleNode("testItem")?.InnerText.Trim());


                    XmlNode jobInfo = jobSetting.SelectSingleNode("jobInfo");
                    XmlNode pileInfo = jobSetting.SelectSingleNode("pileInfo");
                    XmlNode pipeInfo = jobSetting.SelectSingleNode("pipeInfo");
                    XmlNodeList chnInfos = jobSetting.SelectNodes("chInfo");
                    XmlNodeList sessInfos = jobSetting.SelectNodes("sectInfo");

                    CPstJobInfo jobInfoNode = this.PstFileData.PstCfg.PrjCfg.JobInfo;
                    jobInfoNode.PrjName = jobInfo.SelectSingleNode("prjName")?.InnerText.Trim() ?? "";
                    jobInfoNode.Company = jobInfo.SelectSingleNode("company")?.InnerText.Trim() ?? "";
                    jobInfoNode.Person = jobInfo.SelectSingleNode("tester")?.InnerText.Trim() ?? "";
                    jobInfoNode.DeviceNo = jobInfo.SelectSingleNode("devNo")?.InnerText.Trim() ?? "";

                    var nodeTime = jobInfo.SelectSingleNode("testTime");
                    var strdate = jobInfo.SelectSingleNode("testDate")?.InnerText.Trim();
                    // This value does not last: the assignment below overwrites TestTime with the
                    // testDate-based result.
                    jobInfoNode.TestTime = nodeTime != null
                        ? CPSTGlobal.ParseTime(nodeTime.InnerText.Trim())
                        : DateTime.Now;
                    // Fallback chain for the date text: testDate if non-empty, otherwise
                    // testTime's text, otherwise the current time formatted with the invariant
                    // culture.
                    if (string.IsNullOrEmpty(strdate))
                        strdate = nodeTime != null
                            ? nodeTime.InnerText.Trim()
                            : DateTime.Now.ToString(CultureInfo.InvariantCulture);
                    jobInfoNode.TestTime = CPSTGlobal.ParseTime(strdate);


                    jobInfoNode.PileNO = pileInfo.SelectSingleNode("pileNO")?.InnerText.Trim() ?? "";
                    jobInfoNode.PileLen = Convert.ToSingle(pileInfo.SelectSingleNode("pileLen")?.InnerText.Trim());
                    jobInfoNode.PileD = Convert.ToSingle(pileInfo.SelectSingleNode("pileD")?.InnerText.Trim());
                    jobInfoNode.BuildingDate =
                        CPSTGlobal.ParseTime(pileInfo.SelectSingleNode("buildingDate")?.InnerText.Trim());

                    sampleInfo.PipeCnt = Convert.ToInt32(pipeInfo.SelectSingleNode("pipeCnt")?.InnerText.Trim());
                    sampleInfo.Angle = Convert.ToInt32(pipeInfo.SelectSingleNode("angle")?.InnerText.Trim());

                    XmlNode sysAmend = deviceInfo.SelectSingleNode("sysAmend");
                    CPstSysAmend pstSysAmend = this.PstFileData.PstCfg.PrjCfg.SysAmend;
                    pstSysAmend.PipeOutD = Convert.ToSingle(sysAmend.SelectSingleNode("pipeOutD")?.InnerText.Trim());
                    pstSysAmend.PipeInD = Convert.ToSingle(sysAmend.SelectSingleNode("pipeInD")?.InnerText.Trim());
                    pstSysAmend.ProbeOutD = Convert.ToSingle(sysAmend.SelectSingleNode("probeOutD")?.InnerText.Trim());
                    pstSysAmend.PipeV = Convert.ToSingle(sysAmend.SelectSingleNode("pipeV")?.InnerText.Trim());
                    pstSysAmend.WaterV = Convert.ToSingle(sysAmend.SelectSingleNode("waterV")?.InnerText.Trim());

                    XmlNode pulleyInfo = deviceInfo.SelectSingleNode("pulleyInfo");
                    CPstPulleyInfo pstPulleyInfo = this.PstFileData.PstCfg.PrjCfg.PullInfo;
                    pstPulleyInfo.PulleyD = Convert.ToSingle(pulleyInfo.SelectSingleNode("pulleyD")?.InnerText.Trim());
                    pstPulleyInfo.LineD = Convert.ToSingle(pulleyInfo.SelectSingleNode("lineD")?.InnerText.Trim());
                    pstPulleyInfo.Perimeter =
                        Convert.ToSingle(pulleyInfo.SelectSingleNode("perimeter")?.InnerText.Trim());

                    List<CPstChnnelInfo> chInfoList = this.PstFileData.PstCfg.PrjCfg.ChInfoList;
                    foreach (XmlNode chnInfoTemp in chnInfos)
                    {
                        CPstChnnelInfo chnInfo = new CPstChnnelInfo();
                        // Unlike Convert.ToInt32, int.Parse throws FormatException on the empty
                        // string used when "enable" is missing, so every chInfo needs that
                        // element.
                        chnInfo.Enable = int.Parse(chnInfoTemp.SelectSingleNode("enable")?.InnerText.Trim() ?? String.Empty) == 1;
                        int pipeNo = Convert.ToInt32(chnInfoTemp.SelectSingleNode("pipeNo")?.InnerText.Trim());
                        // Channels with pipeNo -1 are dropped, so positions in chInfoList count
                        // only kept channels, not XML order; section SourNO and DestNO later index
                        // this list.
                        if (pipeNo == -1) continue;
                        chnInfo.PipeIdx = pipeNo;
                        chnInfo.StartDepth =
                            Convert.ToSingle(chnInfoTemp.SelectSingleNode("startDepth")?.InnerText.Trim());
                        // The plug depth starts out equal to the start depth.
                        chnInfo.PlugDepth = chnInfo.StartDepth;
                        chnInfo.ChLaunchStatus =
                            Convert.ToInt32(chnInfoTemp.SelectSingleNode("chLaunchStatus")?.InnerText.Trim());

                        chInfoList.Add(chnInfo);
                    }

                    List<string> chnNameList = new List<string>();
                    string names = pipeInfo.SelectSingleNode("ChannelNames")?.InnerText.Trim();
                    if (!string.IsNullOrEmpty(names))
                    {
                        // Names are assigned by position to the kept channels. For example,
                        // "A;B;C" with two channels gives A and B, and C is ignored. Fewer names
                        // than channels makes chnNameList[i] throw ArgumentOutOfRangeException.
                        chnNameList.AddRange(names.Split(';'));
                        for (int i = 0; i < chInfoList.Count; i++)
                        {
                            chInfoList[i].PipeName = chnNameList[i];
                        }
                    }
                    else
                    {
                        for (int i = 0; i < chInfoList.Count; i++)
                        {
                            // Without a name list, channels are numbered from one: "1", "2", "3".
                            chInfoList[i].PipeName = (i + 1).ToString();
                        }
                    }

                    // Only enabled section settings are kept, so every entry here has Enable true;
                    // the list is local and is consumed in order by the section-data loop below.
                    List<CPstSectInfo> sessInfoList = new List<CPstSectInfo>();
                    foreach (XmlNode sessInfoTemp in sessInfos)
                    {
                        // As with channels, a missing "enable" element throws here instead of
                        // counting as disabled.
                        bool enable = int.Parse(sessInfoTemp.SelectSingleNode("enable")?.InnerText.Trim() ?? String.Empty) == 1;
                        if (!enable) continue;
                        var sessInfo = new CPstSectInfo();
                        sessInfo.Enable = enable;
                        // Each section inherits the job-wide sample length read earlier.
                        sessInfo.SampleLength = sampleInfo.SampleLength;
                        sessInfo.PipeSpacing =
                            Convert.ToSingle(sessInfoTemp.SelectSingleNode("pipeSpacing")?.InnerText.Trim());
                        sessInfo.Delay = Convert.ToSingle(sessInfoTemp.SelectSingleNode("delay")?.InnerText.Trim());
                        sessInfo.Gain = Convert.ToInt32(sessInfoTemp.SelectSingleNode("gain")?.InnerText.Trim());
                        sessInfo.SysDelay =
                            Convert.ToSingle(sessInfoTemp.SelectSingleNode("sysDelay")?.InnerText.Trim());
                        sessInfoList.Add(sessInfo);
                    }

                    #endregion

                    #region 区段数据

                    // Counts enabled sectData nodes so the nth enabled data node pairs with the
                    // nth enabled sectInfo. More enabled data nodes than settings makes the list
                    // index throw.
                    int i_session = 0;
                    XmlNodeList sessDatas = sect.SelectNodes("sectData");
                    foreach (XmlNode sessDatasTemp in sessDatas)
                    {
                        // Here a missing or non-"1" enable simply skips the node, whereas the
                        // sectInfo loop throws on a missing value.
                        bool enable = sessDatasTemp.SelectSingleNode("enable")?.InnerText.Trim() == "1";
                        if (!enable) continue;
                        CPstSectData sessData = new CPstSectData();

                        CPstSectInfo sessInfo = sessInfoList[i_session];
                        sessInfo.SectNo = Convert.ToInt32(sessDatasTemp.SelectSingleNode("sectNo")?.InnerText.Trim());
                        string sectName = sessDatasTemp.SelectSingleNode("sectName")?.InnerText.Trim() ?? "";
                        sessInfo.SourNO = Convert.ToInt32(sessDatasTemp.SelectSingleNode("sourNO")?.InnerText.Trim());
                        sessInfo.DestNO = Convert.ToInt32(sessDatasTemp.SelectSingleNode("destNO")?.InnerText.Trim());
                        // When sectName is empty, a name is built from the channel names at SourNO
                        // and DestNO. For example, SourNO 0 and DestNO 2 with default names give
                        // "1-3".
                        sessInfo.SectName = string.IsNullOrEmpty(sectName) ?
                            $"{chInfoList[sessInfo.SourNO].PipeName}-{chInfoList[sessInfo.DestNO].PipeName}" :
                             sectName;

                        sessInfo.SourStartDepth =
                            Convert.ToSingle(sessDatasTemp.SelectSingleNode("sourStartDepth")?.InnerText.Trim());
                        sessInfo.DestStartDepth =
                            Convert.ToSingle(sessDatasTemp.SelectSingleNode("destStartDepth")?.InnerText.Trim());

                        // Keeps heightDiffer at the largest absolute start-depth gap seen so far;
                        // Enable is always true at this point. For example, depths 1.2 and 0.5
                        // give 0.7, which replaces any smaller stored value.
                        if (sessInfo.Enable && Math.Abs(sessInfo.SourStartDepth - sessInfo.DestStartDepth) > jobInfoNode.heightDiffer)
                        {
                            jobInfoNode.heightDiffer = Math.Abs(sessInfo.SourStartDepth -sessInfo.DestStartDepth);
                        }

                        sessData.SectInfo = sessInfo;
                        // The section is added before its points are read, so a later false return
                        // leaves partly filled section data in PstFileData.
                        this.PstFileData.SectData.Add(sessData);

                        XmlNodeList pointDatas = sessDatasTemp.SelectNodes("points");
                        foreach (XmlNode pointDatasTemp in pointDatas)
                        {
                            CPstPointData pointData = new CPstPointData();
                            pointData.Index = Convert.ToInt32(pointDatasTemp.SelectSingleNode("index")?.InnerText.Trim());
                            pointData.SourDepth =
                                Convert.ToSingle(pointDatasTemp.SelectSingleNode("sourDepth")?.InnerText.Trim());
                            // Negative source depths are clamped to 0; destination depth gets the
                            // same treatment below.
                            pointData.SourDepth = pointData.SourDepth < 0 ? 0 : pointData.SourDepth;
                            pointData.DestDepth =
                                Convert.ToSingle(pointDatasTemp.SelectSingleNode("destDepth")?.InnerText.Trim());
                            pointData.DestDepth = pointData.DestDepth < 0 ? 0 : pointData.DestDepth;
                            pointData.PipeSpacing =
                                Convert.ToSingle(pointDatasTemp.SelectSingleNode("pipeSpacing")?.InnerText.Trim());
                            pointData.SampleInterval =
                                Convert.ToSingle(pointDatasTemp.SelectSingleNode("interval")?.InnerText.Trim());
                            // The element read for this value is named "TimeIndex", with a capital
                            // T.
                            pointData.FirstTimeIndex =
                                Convert.ToInt32(pointDatasTemp.SelectSingleNode("TimeIndex")?.InnerText.Trim());
                            pointData.FirstAmpVal =
                                Convert.ToSingle(pointDatasTemp.SelectSingleNode("firstAmpVal")?.InnerText.Trim());
                            pointData.FirstAmpIndex =
                                Convert.ToInt32(pointDatasTemp.SelectSingleNode("firstAmpIndex")?.InnerText.Trim());
                            pointData.Gain =
                                Convert.ToInt32(pointDatasTemp.SelectSingleNode("gain")?.InnerText.Trim());
                            pointData.Delay =
                                Convert.ToSingle(pointDatasTemp.SelectSingleNode("delay")?.InnerText.Trim());

                            // fileIndex is the byte offset of this point's samples in the PSD
                            // file, and sampleLen is a count of 4-byte floats. Both use Parse, so
                            // a missing element throws FormatException.
                            long fileIndex = long.Parse(pointDatasTemp.SelectSingleNode("fileIndex")?.InnerText.Trim() ?? String.Empty);
                            int len = int.Parse(pointDatasTemp.SelectSingleNode("sampleLen")?.InnerText.Trim() ?? String.Empty);
                            // The sample file's existence is checked for every point. If it is
                            // absent, the method returns false from inside the try, keeping
                            // whatever sections and points were already added.
                            if (File.Exists(FileName + "PSD"))
                            {
                                ReadPstPointData(FileName + "PSD", ref pointData, len, fileIndex);
                            }
                            else
                            {
                                return false;
                            }

                            sessData.Points.Add(pointData);
                        }

                        i_session++;
                    }

                    #endregion
                }
                catch (Exception err)
                {
                    // Writes the exception to the console, then rethrows it with its original
                    // stack; true is reached only when every enabled section and point was read.
                    Console.WriteLine(err);
                    throw;
                }
                return true;
            }return false;
        }


        /// <summary>
        /// Reads the PST point data.
        /// </summary>
        /// <param name="file">The file.</param>
        /// <param name="data">The data.</param>
        /// <param name="len">The length.</param>
        /// <param name="seek">The seek.</param>
        /// <exception cref="System.ArgumentException"></exception>
        public void ReadPstPointData(string file, ref CPstPointData data, int len, long seek)
        {
            // Opened read-only with FileShare.Read, once per point, so other readers can hold the
            // file at the same time.
            FileStream fs = File.Open(file, FileMode.Open, FileAccess.Read, FileShare.Read);

            // Rejects a negative length or offset, an offset past the end, or more floats than
            // remain after the offset; integer division rounds down. For example, a 1000-byte file
            // with seek 992 has 2 floats left, so len 3 throws.
            if (len < 0 || seek < 0 || seek > fs.Length || len > (fs.Length - seek) / 4)
            {
                fs.Close();
                // Both invalid-input paths throw ArgumentException with the parameter name "NULL".
                throw new ArgumentException("数据文件异常", "NULL");
            }

            Byte[] byteData = new Byte[len * 4];
            fs.Seek(seek, SeekOrigin.Begin);
            // A read that returns fewer bytes than requested is treated as a corrupt file and
            // throws.
            int bytesRead = fs.Read(byteData, 0, len * 4);
            if (bytesRead != len * 4)
            {
                throw new ArgumentException("数据文件异常", "NULL");
            }

            // Samples are clamped to ±2048 before scaling, so the stored values fall within ±8192.
            float maxSample = 2048.0f;

            for (int i = 0; i < len * 4; i += 4)
            {
                // Each sample is a 4-byte float decoded in the machine's byte order at offsets 0,
                // 4, 8 and so on.
                float floatVal = BitConverter.ToSingle(byteData, i);
                //无效数据 ，大于最大值， 小于最小值
                if (Single.IsNaN(floatVal))
                {
                    // NaN becomes 0; infinities fall into the clamp branches below.
                    floatVal = 0;
                }
                else if (floatVal > maxSample)
                {
                    floatVal = maxSample;
                }
                else if (floatVal < maxSample*-1.0f)
                {
                    floatVal = maxSample*-1.0f;
                }

                // Values are appended to the existing list after being scaled by 4. For example, a
                // raw 3000 clamps to 2048 and is stored as 8192, and a raw -1.5 is stored as -6.
                data.Data.Add(floatVal * 4.0f);
            }
            fs.Close();
        }

        /// <summary>
        /// Saves to PSS.
        /// </summary>
        public override void SaveToPss()
        {
        }
    }
}
