/*
 * Loads a measurement file's settings and sampled points from an XML document into a CPstFileData,
 * and sends saving to one of two writers chosen by file extension. The constructor keeps the
 * document, and ReadData then walks the pst root in a fixed order: file info, job settings, device
 * and channel setup, section setup, and last the per-section points, whose waveforms are read from
 * a companion data file. Channels and section settings built in earlier steps are looked up when
 * the measured sections are read, so the steps cannot be reordered. Once everything is read, deep
 * copies of the configuration and section data are kept as backups.
 */
using BSE.Windows.Forms;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using System.Xml;

namespace TorleRo
{
    public class PstOpr : OprParam, IDataOpr
    {
        /// <summary>
        /// Stores the document that ReadData later queries, so construct with an already loaded
        /// XmlDocument before calling ReadData.
        /// </summary>
        public PstOpr(XmlDocument xml)
        {
            this.Xml = xml;
        }

        /// <summary>
        /// Fills the existing objects inside pst rather than replacing them; channel and section
        /// lists are appended to, so calling it twice on the same pst would duplicate entries.
        /// </summary>
        public void ReadData(CPstFileData pst)
        {
            XmlNode nodeMain = Xml.SelectSingleNode("pst");
            // A document without a pst root leaves pst untouched and raises no error; the other
            // top-level nodes are not null-checked, so a missing fileInfo, jobSetting, deviceInfo
            // or sect node raises NullReferenceException inside the try below.
            if (nodeMain == null) return;

            XmlNode fileInfoNode = nodeMain.SelectSingleNode("fileInfo");
            XmlNode jobSetNode = nodeMain.SelectSingleNode("jobSetting");
            XmlNode deviceInfoNode = nodeMain.SelectSingleNode("deviceInfo");
            XmlNode sectDataNode = nodeMain.SelectSingleNode("sect");
            try
            {
                #region >>>>> 文件信息
                CPstFileInfo pstFileInfo = pst.PstCfg.FileInfo;
                // Text fields fall back to an empty string when their element is absent, while
                // numeric fields pass null on to the CPSTGlobal converters.
                pstFileInfo.FileType = fileInfoNode.SelectSingleNode("fileType")?.InnerText.Trim() ?? "";
                pstFileInfo.FileVer = fileInfoNode.SelectSingleNode("fileVer")?.InnerText.Trim() ?? "";
                pstFileInfo.SoftName = fileInfoNode.SelectSingleNode("softName")?.InnerText.Trim() ?? "";
                pstFileInfo.SoftVersion = fileInfoNode.SelectSingleNode("softVersion")?.InnerText.Trim() ?? "";
                pstFileInfo.FpgaVersion = fileInfoNode.SelectSingleNode("fpgaVersion")?.InnerText.Trim() ?? "";
                #endregion

                #region >>>>> 工程设置
                CPstSampleInfo pstSample = pst.PstCfg.PrjCfg.SampleInfo;
                pstSample.Standard = CPSTGlobal.ToInt32(jobSetNode.SelectSingleNode("standard")?.InnerText.Trim());
                pstSample.Gap = CPSTGlobal.ToSingle(jobSetNode.SelectSingleNode("move")?.InnerText.Trim());
                pstSample.TestMethod = CPSTGlobal.ToInt32(jobSetNode.SelectSingleNode("testMode")?.InnerText.Trim());
                pstSample.HighPass = CPSTGlobal.ToSingle(jobSetNode.SelectSingleNode("highPass")?.InnerText.Trim());
                pstSample.LowPass = CPSTGlobal.ToSingle(jobSetNode.SelectSingleNode("lowPass")?.InnerText.Trim());
                // Only the exact text "1" turns the filter on; "true", "01" or a missing element
                // all give false.
                pstSample.DigitalFilter = jobSetNode.SelectSingleNode("digitalFilter")?.InnerText.Trim() == "1";
                pstSample.SampleInterval = CPSTGlobal.ToSingle(jobSetNode.SelectSingleNode("interval")?.InnerText.Trim());
                pstSample.SampleLength = CPSTGlobal.ToInt32(jobSetNode.SelectSingleNode("sampleLength")?.InnerText.Trim());
                pstSample.PulseWidth = CPSTGlobal.ToSingle(jobSetNode.SelectSingleNode("pulseWidth")?.InnerText.Trim());
                pstSample.PluseVoltage = CPSTGlobal.ToInt32(jobSetNode.SelectSingleNode("pluseVoltage")?.InnerText.Trim());
                pstSample.TestItem = CPSTGlobal.ToInt32(jobSetNode.SelectSingleNode("testItem")?.InnerText.Trim());
                // 工程信息
                XmlNode jobInfoNode = jobSetNode.SelectSingleNode("jobInfo");
                XmlNode pileNode = jobSetNode.SelectSingleNode("pileInfo");
                XmlNode pipeNode = jobSetNode.SelectSingleNode("pipeInfo");
                XmlNodeList sectNodeList = jobSetNode.SelectNodes("sectInfo");
                CPstJobInfo pstJob = pst.PstCfg.PrjCfg.JobInfo;
                pstJob.PrjName = jobInfoNode.SelectSingleNode("prjName")?.InnerText.Trim() ?? "";
                pstJob.Company = jobInfoNode.SelectSingleNode("company")?.InnerText.Trim() ?? "";
                pstJob.Person = jobInfoNode.SelectSingleNode("tester")?.InnerText.Trim() ?? "";
                pstJob.DeviceNo = jobInfoNode.SelectSingleNode("devNo")?.InnerText.Trim() ?? "";
                string strDate = jobInfoNode.SelectSingleNode("testDate")?.InnerText.Trim();
                XmlNode testTimeNode = jobInfoNode.SelectSingleNode("testTime");
                // Sets TestTime from testTime first, but the assignment after the date fallback
                // below always overwrites it.
                pstJob.TestTime = testTimeNode != null ? CPSTGlobal.ParseTime(testTimeNode.InnerText.Trim()) : DateTime.Now;
                if (string.IsNullOrEmpty(strDate))
                {
                    // When testDate is missing or empty, the testTime text is used, and if that is
                    // missing too, the current time in invariant-culture format.
                    strDate = testTimeNode != null ? testTimeNode.InnerText.Trim()
                        : DateTime.Now.ToString(CultureInfo.InvariantCulture);
                }
                pstJob.TestTime = CPSTGlobal.ParseTime(strDate);

                pstJob.PileNO = pileNode.SelectSingleNode("pileNO")?.InnerText.Trim() ?? "";
                pstJob.PileLen = CPSTGlobal.ToSingle(pileNode.SelectSingleNode("pileLen")?.InnerText.Trim());
                pstJob.PileD = CPSTGlobal.ToSingle(pileNode.SelectSingleNode("pileD")?.InnerText.Trim());
                pstJob.PileD2 = CPSTGlobal.ToSingle(pileNode.SelectSingleNode("pileD2")?.InnerText.Trim());
                pstJob.BuildingDate = CPSTGlobal.ParseTime(pileNode.SelectSingleNode("buildingDate")?.InnerText.Trim());

                // PipeCnt and Angle come from pipeInfo but are stored on the sample settings;
                // PipeCnt later decides how many default channels older files get.
                pstSample.PipeCnt = CPSTGlobal.ToInt32(pipeNode.SelectSingleNode("pipeCnt")?.InnerText.Trim());
                pstSample.Angle = CPSTGlobal.ToInt32(pipeNode.SelectSingleNode("angle")?.InnerText.Trim());
                #endregion

                #region >>>>> 设备信息
                XmlNode sysAmendNode = deviceInfoNode.SelectSingleNode("sysAmend");
                CPstSysAmend sysAmend = pst.PstCfg.PrjCfg.SysAmend;
                sysAmend.PipeOutD = CPSTGlobal.ToSingle(sysAmendNode.SelectSingleNode("pipeOutD")?.InnerText.Trim());
                sysAmend.PipeInD = CPSTGlobal.ToSingle(sysAmendNode.SelectSingleNode("pipeInD")?.InnerText.Trim());
                sysAmend.ProbeOutD = CPSTGlobal.ToSingle(sysAmendNode.SelectSingleNode("probeOutD")?.InnerText.Trim());
                sysAmend.PipeV = CPSTGlobal.ToSingle(sysAmendNode.SelectSingleNode("pipeV")?.InnerText.Trim());
                sysAmend.WaterV = CPSTGlobal.ToSingle(sysAmendNode.SelectSingleNode("waterV")?.InnerText.Trim());
                // 传感导轮信息
                XmlNode pulleyInfoNode = deviceInfoNode.SelectSingleNode("pulleyInfo");
                // Prefers the pulleyInfo element and falls back to pullInfo with the same child
                // names; if neither exists, PullInfo keeps its previous values.
                if (pulleyInfoNode != null)
                {
                    CPstPulleyInfo pstPullInfo = pst.PstCfg.PrjCfg.PullInfo;
                    pstPullInfo.PulleyD = CPSTGlobal.ToSingle(pulleyInfoNode.SelectSingleNode("pulleyD")?.InnerText.Trim());
                    pstPullInfo.LineD = CPSTGlobal.ToSingle(pulleyInfoNode.SelectSingleNode("lineD")?.InnerText.Trim());
                    pstPullInfo.Perimeter = CPSTGlobal.ToSingle(pulleyInfoNode.SelectSingleNode("perimeter")?.InnerText.Trim());
                }
                else // 为了和老版兼容而加的代码
                {
                    XmlNode pullInfoNode = deviceInfoNode.SelectSingleNode("pullInfo");
                    if (pullInfoNode != null)
                    {
                        CPstPulleyInfo pstPullInfo = pst.PstCfg.PrjCfg.PullInfo;
                        pstPullInfo.PulleyD = CPSTGlobal.ToSingle(pullInfoNode.SelectSingleNode("pulleyD")?.InnerText.Trim());
                        pstPullInfo.LineD = CPSTGlobal.ToSingle(pullInfoNode.SelectSingleNode("lineD")?.InnerText.Trim());
                        pstPullInfo.Perimeter = CPSTGlobal.ToSingle(pullInfoNode.SelectSingleNode("perimeter")?.InnerText.Trim());
                    }
                }
                // Channel names come from the pipeInfo node as a single semicolon-separated string
                // and are applied after the channels are built and sorted.
                string strChannelNames = pipeNode.SelectSingleNode("ChannelNames")?.InnerText.Trim();
                // 采样通道信息
                XmlNodeList chNodeList = jobSetNode.SelectNodes("chInfo");
                List<CPstChnnelInfo> chInfoList = pst.PstCfg.PrjCfg.ChInfoList;
                foreach (XmlNode chNode in chNodeList)
                {
                    CPstChnnelInfo chInfo = new CPstChnnelInfo();
                    // int.Parse on an empty string throws FormatException, so a chInfo element
                    // without enable stops the whole load through the catch below.
                    chInfo.Enable = int.Parse(chNode.SelectSingleNode("enable")?.InnerText.Trim() ?? string.Empty) == 1;
                    chInfo.PipeIdx = CPSTGlobal.ToInt32(chNode.SelectSingleNode("pipeNo")?.InnerText.Trim());
                    chInfo.StartDepth = CPSTGlobal.ToSingle(chNode.SelectSingleNode("startDepth")?.InnerText.Trim());
                    // PlugDepth starts equal to StartDepth because the file stores only the start
                    // depth.
                    chInfo.PlugDepth = chInfo.StartDepth;
                    chInfo.ChLaunchStatus = CPSTGlobal.ToInt32(chNode.SelectSingleNode("chLaunchStatus")?.InnerText.Trim());
                    chInfoList.Add(chInfo);
                }
                // 老版文件中无通道设置
                if (chInfoList.Count == 0)
                {
                    // Files with no chInfo elements get PipeCnt enabled channels indexed 0 to
                    // PipeCnt-1 with zero depths; if PipeCnt is 0 the list stays empty.
                    for (int i = 0; i < pstSample.PipeCnt; i++)
                    {
                        CPstChnnelInfo chInfo = new CPstChnnelInfo();
                        chInfo.Enable = true;
                        chInfo.PipeIdx = i;
                        chInfo.StartDepth = 0;
                        chInfo.PlugDepth = 0;
                        chInfo.ChLaunchStatus = 0;
                        chInfoList.Add(chInfo);
                    }
                }
                // 管序有变化则重新排序
                bool outOfOrder = chInfoList.Where((t, j) => t.PipeIdx != j && t.Enable).Any();
                if (outOfOrder)
                {
                    chInfoList.Sort((a, b) => a.PipeIdx.CompareTo(b.PipeIdx));
                }
                // 管道名称信息
                List<string> pipeNameList = new List<string>();
                if (!string.IsNullOrEmpty(strChannelNames))
                {
                    // Names are matched to channels by position after sorting; with "A;B" and
                    // three channels the names become A, B and "3", and extra names are ignored.
                    pipeNameList.AddRange(strChannelNames.Split(';'));
                    for (int i = 0; i < chInfoList.Count; i++)
                    {
                        chInfoList[i].PipeName = i >= pipeNameList.Count ? (i + 1).ToString() : pipeNameList[i];
                    }
                }
                else
                {
                    // Without stored names, channels are numbered from 1 in list order.
                    int index = 1;
                    foreach (CPstChnnelInfo info in chInfoList)
                    {
                        info.PipeName = index.ToString();
                        index++;
                    }
                }
                // 测量工段信息
                List<CPstSectInfo> sectInfoList = new List<CPstSectInfo>();
                foreach (XmlNode sectNode in sectNodeList)
                {
                    // Disabled sectInfo entries are dropped here, so sectInfoList holds only
                    // enabled sections, in document order.
                    bool enable = int.Parse(sectNode.SelectSingleNode("enable")?.InnerText.Trim() ?? string.Empty) == 1;
                    if (!enable) continue;
                    CPstSectInfo sectInfo = new CPstSectInfo();
                    sectInfo.Enable = enable;
                    // Each section takes the project-wide sample length rather than a value of its
                    // own.
                    sectInfo.SampleLength = pstSample.SampleLength;
                    sectInfo.PipeSpacing = CPSTGlobal.ToSingle(sectNode.SelectSingleNode("pipeSpacing")?.InnerText.Trim());
                    sectInfo.Delay = CPSTGlobal.ToSingle(sectNode.SelectSingleNode("delay")?.InnerText.Trim());
                    sectInfo.Gain = CPSTGlobal.ToInt32(sectNode.SelectSingleNode("gain")?.InnerText.Trim());
                    sectInfo.SysDelay = CPSTGlobal.ToSingle(sectNode.SelectSingleNode("sysDelay")?.InnerText.Trim());
                    sectInfoList.Add(sectInfo);
                }
                #endregion

                #region >>>>> 测量数据
                // Counts enabled sectData nodes so the nth enabled sectData is paired with the nth
                // enabled sectInfo kept above; the two sequences must line up in number and order.
                int enableSectIndex = 0;
                XmlNodeList sectDataNodeList = sectDataNode.SelectNodes("sectData");
                foreach (XmlNode sectData in sectDataNodeList)
                {
                    string enable = sectData.SelectSingleNode("enable")?.InnerText.Trim();
                    if (enable != "1") continue;
                    CPstSectData pstSectData = new CPstSectData();
                    CPstSectInfo pstSectInfo = sectInfoList[enableSectIndex];
                    pstSectInfo.SectNo = CPSTGlobal.ToInt32(sectData.SelectSingleNode("sectNo")?.InnerText.Trim());
                    string sectName = sectData.SelectSingleNode("sectName")?.InnerText.Trim() ?? "";
                    pstSectInfo.SourNO = CPSTGlobal.ToInt32(sectData.SelectSingleNode("sourNO")?.InnerText.Trim());
                    pstSectInfo.DestNO = CPSTGlobal.ToInt32(sectData.SelectSingleNode("destNO")?.InnerText.Trim());
                    // A missing name is built from the source and destination channels' pipe
                    // names, e.g. SourNO 0 and DestNO 2 with names 1, 2, 3 gives "1-3"; these
                    // numbers index chInfoList directly, so they must be in range.
                    pstSectInfo.SectName = string.IsNullOrEmpty(sectName) ? $"{chInfoList[pstSectInfo.SourNO].PipeName}-{chInfoList[pstSectInfo.DestNO].PipeName}" : sectName;
                    pstSectInfo.SourStartDepth = CPSTGlobal.ToSingle(sectData.SelectSingleNode("sourStartDepth")?.InnerText.Trim());
                    pstSectInfo.DestStartDepth = CPSTGlobal.ToSingle(sectData.SelectSingleNode("destStartDepth")?.InnerText.Trim());
                    if (pstSectInfo.Enable)
                    {
                        // heightDiffer ends up as the largest absolute difference between source
                        // and destination start depths over the sections read, starting from
                        // whatever value pstJob already held.
                        if (Math.Abs(pstSectInfo.SourStartDepth - pstSectInfo.DestStartDepth) > pstJob.heightDiffer)
                        {
                            pstJob.heightDiffer = Math.Abs(pstSectInfo.SourStartDepth - pstSectInfo.DestStartDepth);
                        }
                    }
                    pstSectData.SectInfo = pstSectInfo;
                    pst.SectData.Add(pstSectData);
                    XmlNodeList pointsNodeList = sectData.SelectNodes("points");
                    foreach (XmlNode pointsNode in pointsNodeList)
                    {
                        CPstPointData point = new CPstPointData();
                        point.Index = CPSTGlobal.ToInt32(pointsNode.SelectSingleNode("index")?.InnerText.Trim());
                        point.SourDepth = CPSTGlobal.ToSingle(pointsNode.SelectSingleNode("sourDepth")?.InnerText.Trim());
                        // Negative depths are clamped to 0 before they are used in the spacing
                        // calculation.
                        point.SourDepth = point.SourDepth < 0 ? 0 : point.SourDepth;
                        point.DestDepth = CPSTGlobal.ToSingle(pointsNode.SelectSingleNode("destDepth")?.InnerText.Trim());
                        point.DestDepth = point.DestDepth < 0 ? 0 : point.DestDepth;
                        // The depth difference is scaled by 1000 and combined with the stored
                        // horizontal spacing as the sides of a right triangle; depths 2.0 and 2.3
                        // give height 300, and with spacing 400 the result is sqrt(400² + 300²) =
                        // 500.
                        double height = Math.Abs(point.DestDepth - point.SourDepth) * 1000f;
                        float line = CPSTGlobal.ToSingle(pointsNode.SelectSingleNode("pipeSpacing")?.InnerText.Trim());
                        point.PipeSpacing = (float)Math.Sqrt(line * line + height * height);
                        point.SampleInterval = CPSTGlobal.ToSingle(pointsNode.SelectSingleNode("interval")?.InnerText.Trim());
                        point.FirstTimeIndex = CPSTGlobal.ToInt32(pointsNode.SelectSingleNode("TimeIndex")?.InnerText.Trim());
                        point.FirstAmpVal = CPSTGlobal.ToSingle(pointsNode.SelectSingleNode("firstAmpVal")?.InnerText.Trim());
                        point.FirstAmpIndex = CPSTGlobal.ToInt32(pointsNode.SelectSingleNode("firstAmpIndex")?.InnerText.Trim());
                        point.Gain = CPSTGlobal.ToInt32(pointsNode.SelectSingleNode("gain")?.InnerText.Trim());
                        point.Delay = CPSTGlobal.ToSingle(pointsNode.SelectSingleNode("delay")?.InnerText.Trim());
                        // The waveform's offset and length in the companion file are required; a
                        // missing fileIndex or sampleLen element throws FormatException.
                        long position = long.Parse(pointsNode.SelectSingleNode("fileIndex")?.InnerText.Trim() ?? string.Empty);
                        int sampleLength = int.Parse(pointsNode.SelectSingleNode("sampleLen")?.InnerText.Trim() ?? string.Empty);
                        // The data file path is the current file path with the SuffixPsd suffix;
                        // the samples read there fill point.Data.
                        this.ReadPstPointData($"{pst.CurFilePath}{ConstantVal.SuffixPsd}", ref point, sampleLength, position);
                        pstSectData.Points.Add(point);
                        // BackupData receives the samples read for this point, keeping the loaded
                        // waveform next to the working Data.
                        point.BackupData.AddRange(point.Data);
                    }
                    enableSectIndex++;
                }
                #endregion

                // Backups are taken only after every section and point has been read, so they
                // match the state just loaded.
                pst.bakPstCfg = Clone(pst.PstCfg);
                pst.bakSectData = Clone(pst.SectData);
            }
            catch (Exception ex)
            {
                // The exception is written to the console, and the bare throw passes it on to the
                // caller with its original stack trace.
                Console.WriteLine(ex);
                throw;
            }
        }

        /// <summary>
        /// Deep-copies an object by binary-serializing it into a memory stream, rewinding, and
        /// deserializing; every type in the object graph must be marked serializable or
        /// SerializationException is thrown.
        /// </summary>
        public static T Clone<T>(T RealObject)
        {
            using (Stream objStream = new MemoryStream())
            {
                IFormatter objBinaryFormatter = new BinaryFormatter();
                objBinaryFormatter.Serialize(objStream, RealObject);
                // The stream must be rewound after writing, or deserialization would start at its
                // end and fail.
                objStream.Seek(0, SeekOrigin.Begin);
                return (T)objBinaryFormatter.Deserialize(objStream);
            }
        }

        /// <summary>
        /// Saves to the file name pst currently holds, using the same extension rule as SaveAsFile.
        /// </summary>
        public void SaveFile(CPstFileData pst)
        {
            this.SaveAsFile(pst, pst.CurFileName);
        }

        public void SaveAsFile(CPstFileData pst, string file)
        {
            // A name ending in PSS in any letter case is written by the PSS writer; every other
            // name, with or without an extension, goes to the PST writer.
            if (file.EndsWith("PSS", StringComparison.OrdinalIgnoreCase))
            {
                this.SaveNewPssFile(pst, file);
            }
            else
            {
                this.SaveNewPstFile(pst, file);
            }
        }
    }
}
