/*
 * Loads a parsed "pst1s" XML document into a CPstFileData object and hands saving off to
 * SaveNewPssFile. The document is stored at construction and only read when ReadData runs.
 * ReadData reads the file info, project settings, channel list, enabled section settings,
 * correction values, pulley values and per-point waveforms into pst.PstCfg and pst.SectData. It
 * then parses the same XML a second time into pst.bakPstCfg and pst.bakSectData, building fresh
 * objects. Both section lists are paired by position with one shared list of enabled section
 * settings. Any exception is written to the console and rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
namespace TorleRo
{
    /// <summary>
    /// Pst无损文件操作，继承文件操作的基础，需要实现读取和保存文件的功能
    /// </summary>
    public class Pst1sOpr : OprParam, IDataOpr
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public Pst1sOpr(XmlDocument xml)
        {
            // Only the document reference is kept here and nothing is parsed yet. The XmlDocument
            // must already hold its content when ReadData is called, because ReadData reads from
            // it directly.
            this.Xml = xml;
        }

        /// <summary>
        /// Fills pst in place from the stored document, first into the working configuration and
        /// section data, then a second time into the backup copies. Lists are appended to and never
        /// cleared, so calling this twice on the same pst duplicates channels, sections and points.
        /// If a step throws, everything filled before that step stays in pst.
        /// </summary>
        public void ReadData(CPstFileData pst)
        {
            try
            {
                // The path is relative to the document node, so it matches only a root element
                // named pst1s. For any other root, ReadData returns without touching pst and
                // without an error.
                XmlNode root = Xml.SelectSingleNode("pst1s");
                if (root != null)
                {
                    // These three sections are used without null checks below. If fileInfo, prjCfg
                    // or sects is missing, the first member access on it throws
                    // NullReferenceException, which the catch block logs and rethrows.
                    XmlNode fileInfoNode = root.SelectSingleNode("fileInfo");
                    XmlNode prjCfgNode = root.SelectSingleNode("prjCfg");
                    XmlNode sectsNode = root.SelectSingleNode("sects");

                    CPstFileInfo filecfg = pst.PstCfg.FileInfo;
                    // Each text field is trimmed. A missing child element becomes an empty string
                    // through the null-conditional and ?? operators, so string fields never end up
                    // null.
                    filecfg.FileType = fileInfoNode.SelectSingleNode("fileType")?.InnerText.Trim() ?? "";
                    filecfg.FileVer = fileInfoNode.SelectSingleNode("fileVer")?.InnerText.Trim() ?? "";
                    filecfg.SoftName = fileInfoNode.SelectSingleNode("softName")?.InnerText.Trim() ?? "";
                    filecfg.SoftVersion = fileInfoNode.SelectSingleNode("softVersion")?.InnerText.Trim() ?? "";
                    filecfg.FpgaVersion = fileInfoNode.SelectSingleNode("fpgaVersion")?.InnerText.Trim() ?? "";

                    XmlNode jobInfoNode = prjCfgNode.SelectSingleNode("jobInfo");
                    CPstJobInfo jobinfo = pst.PstCfg.PrjCfg.JobInfo;
                    jobinfo.PrjName = jobInfoNode.SelectSingleNode("prjName")?.InnerText.Trim() ?? "";
                    jobinfo.PileNO = jobInfoNode.SelectSingleNode("pileNo")?.InnerText.Trim() ?? "";
                    jobinfo.SerialNo = jobInfoNode.SelectSingleNode("serialNo")?.InnerText.Trim() ?? "";
                    // The stored pile length is divided by 1000 before it is kept, so a text of
                    // "12500" gives 12.5. The two diameter fields below are kept as read, with no
                    // scaling.
                    jobinfo.PileLen = CPSTGlobal.ToSingle(jobInfoNode.SelectSingleNode("pileLen")?.InnerText.Trim()) / 1000;
                    jobinfo.PileD = CPSTGlobal.ToSingle(jobInfoNode.SelectSingleNode("pileD")?.InnerText.Trim());
                    jobinfo.PileD2 = CPSTGlobal.ToSingle(jobInfoNode.SelectSingleNode("pileD2")?.InnerText.Trim());
                    jobinfo.DeviceNo = jobInfoNode.SelectSingleNode("deviceNo")?.InnerText.Trim() ?? "";
                    // Unlike the other fields, enableUpload is required. A missing element becomes
                    // an empty string, and int.Parse("") throws FormatException. Only the integer
                    // 1 gives true, so "0" or "2" give false.
                    jobinfo.EnableUpload = int.Parse(jobInfoNode.SelectSingleNode("enableUpload")?.InnerText.Trim() ?? string.Empty) == 1;
                    jobinfo.BasicInfoId = jobInfoNode.SelectSingleNode("basicinfoId")?.InnerText.Trim() ?? "";
                    jobinfo.TestTime = CPSTGlobal.ParseTime(jobInfoNode.SelectSingleNode("testTime")?.InnerText.Trim());
                    jobinfo.PileShape = CPSTGlobal.ToInt32(jobInfoNode.SelectSingleNode("pileShape")?.InnerText.Trim());
                    // Shape codes above 6 fall back to 0, so a stored 9 becomes 0. Zero and
                    // negative values are kept unchanged.
                    if (jobinfo.PileShape > 6)
                    {
                        jobinfo.PileShape = 0;
                    }
                    jobinfo.PlatformType = CPSTGlobal.ToInt32(jobInfoNode.SelectSingleNode("platformType")?.InnerText.Trim());
                    jobinfo.Longitude = jobInfoNode.SelectSingleNode("longitude")?.InnerText.Trim() ?? "";
                    jobinfo.Latitude = jobInfoNode.SelectSingleNode("latitude")?.InnerText.Trim() ?? "";
                    jobinfo.heightDiffer = CPSTGlobal.ToSingle(jobInfoNode.SelectSingleNode("heightDiffer")?.InnerText.Trim());
                    // The building date is derived as one month before the test time and is not
                    // read from the file. DateTime.AddMonths keeps the day where it can and clamps
                    // it to the length of the target month, so day 31 becomes the last day of a
                    // 30-day month.
                    jobinfo.BuildingDate = jobinfo.TestTime.AddMonths(-1);
                    XmlNode sampleInfoNode = prjCfgNode.SelectSingleNode("sampleInfo");
                    CPstSampleInfo sample = pst.PstCfg.PrjCfg.SampleInfo;
                    // Sampling settings come from prjCfg/sampleInfo, and that element must exist
                    // for the same reason as the three top-level sections.
                    sample.PipeCnt = CPSTGlobal.ToInt32(sampleInfoNode.SelectSingleNode("pipeCnt")?.InnerText.Trim());
                    sample.Angle = CPSTGlobal.ToInt32(sampleInfoNode.SelectSingleNode("angle")?.InnerText.Trim());
                    sample.Standard = CPSTGlobal.ToInt32(sampleInfoNode.SelectSingleNode("standard")?.InnerText.Trim());
                    sample.PsdUnit = CPSTGlobal.ToInt32(sampleInfoNode.SelectSingleNode("psdunit")?.InnerText.Trim());
                    sample.Gap = CPSTGlobal.ToSingle(sampleInfoNode.SelectSingleNode("gap")?.InnerText.Trim());
                    sample.TestMethod = CPSTGlobal.ToInt32(sampleInfoNode.SelectSingleNode("testMethod")?.InnerText.Trim());
                    sample.HighPass = CPSTGlobal.ToSingle(sampleInfoNode.SelectSingleNode("highPass")?.InnerText.Trim());
                    sample.LowPass = CPSTGlobal.ToSingle(sampleInfoNode.SelectSingleNode("lowPass")?.InnerText.Trim());
                    // Boolean flags are true only when the trimmed text is exactly "1". A missing
                    // element, "0" or "true" all give false.
                    sample.DigitalFilter = sampleInfoNode.SelectSingleNode("digitalFilter")?.InnerText.Trim() == "1";
                    sample.SampleInterval = CPSTGlobal.ToSingle(sampleInfoNode.SelectSingleNode("sampleInterval")?.InnerText.Trim());
                    sample.SampleLength = CPSTGlobal.ToInt32(sampleInfoNode.SelectSingleNode("sampleLength")?.InnerText.Trim());
                    sample.PulseWidth = CPSTGlobal.ToSingle(sampleInfoNode.SelectSingleNode("pulseWidth")?.InnerText.Trim());
                    sample.PluseVoltage = CPSTGlobal.ToInt32(sampleInfoNode.SelectSingleNode("pluseVoltage")?.InnerText.Trim());
                    sample.SetRelayAfterTime = CPSTGlobal.ToInt32(sampleInfoNode.SelectSingleNode("setRelayAfterTime")?.InnerText.Trim());
                    sample.SetRelayPreTime = CPSTGlobal.ToInt32(sampleInfoNode.SelectSingleNode("setRelayPreTime")?.InnerText.Trim());
                    sample.TestItem = CPSTGlobal.ToInt32(sampleInfoNode.SelectSingleNode("testItem")?.InnerText.Trim());
                    sample.JudgeType = CPSTGlobal.ToInt32(sampleInfoNode.SelectSingleNode("judgeType")?.InnerText.Trim());
                    sample.EncoderConnectType =
                        CPSTGlobal.ToInt32(sampleInfoNode.SelectSingleNode("encoderConnectType")?.InnerText.Trim());
                    sample.WaveShowReverse = sampleInfoNode.SelectSingleNode("waveShowReverse")?.InnerText.Trim() == "1";

                    // One channel object is appended to ChInfoList for each chInfo element, in
                    // document order. Disabled channels are kept here with Enable set to false,
                    // unlike sections, which are filtered.
                    XmlNode chInfosNode = prjCfgNode.SelectSingleNode("chInfos");
                    XmlNodeList chInfoList = chInfosNode.SelectNodes("chInfo");
                    foreach (XmlNode xChInfo in chInfoList)
                    {
                        CPstChnnelInfo chinfo = new CPstChnnelInfo();
                        chinfo.Enable = xChInfo.SelectSingleNode("enable")?.InnerText.Trim() == "1";
                        chinfo.PipeIdx = CPSTGlobal.ToInt32(xChInfo.SelectSingleNode("pipeIdx")?.InnerText.Trim());
                        chinfo.PipeName = xChInfo.SelectSingleNode("pipeName")?.InnerText.Trim() ?? "";
                        chinfo.StartDepth =
                            CPSTGlobal.ToSingle(xChInfo.SelectSingleNode("startDepth")?.InnerText.Trim());
                        chinfo.PlugDepth = CPSTGlobal.ToSingle(xChInfo.SelectSingleNode("plugDepth")?.InnerText.Trim());
                        chinfo.ChLaunchStatus =
                            CPSTGlobal.ToInt32(xChInfo.SelectSingleNode("chLanuchState")?.InnerText.Trim());

                        pst.PstCfg.PrjCfg.ChInfoList.Add(chinfo);
                    }
                    // Only section settings whose enable text is "1" are collected, in document
                    // order. Their positions in sectInfos are later matched to the section data,
                    // so a disabled entry shifts every later pairing by one.
                    XmlNode sectNode = prjCfgNode.SelectSingleNode("sectInfos");
                    XmlNodeList sectInfoList = sectNode.SelectNodes("sectInfo");
                    List<CPstSectInfo> sectInfos = new List<CPstSectInfo>();
                    foreach (XmlNode xSectInfo in sectInfoList)
                    {
                        // Disabled section settings are dropped completely, so sect.Enable is
                        // always true for every entry that reaches sectInfos.
                        bool enable = xSectInfo.SelectSingleNode("enable")?.InnerText.Trim() == "1";
                        if (enable)
                        {
                            CPstSectInfo sect = new CPstSectInfo();
                            sect.Enable = enable;
                            sect.SectNo = CPSTGlobal.ToInt32(xSectInfo.SelectSingleNode("sectNo")?.InnerText.Trim());
                            sect.PipeSpacing = CPSTGlobal.ToSingle(xSectInfo.SelectSingleNode("pipeSpacing")?.InnerText.Trim());
                            sect.Delay = CPSTGlobal.ToSingle(xSectInfo.SelectSingleNode("delay")?.InnerText.Trim());
                            sect.Gain = CPSTGlobal.ToInt32(xSectInfo.SelectSingleNode("gain")?.InnerText.Trim());
                            sect.SysDelay = CPSTGlobal.ToSingle(xSectInfo.SelectSingleNode("sysDelay")?.InnerText.Trim());
                            sect.SampleLength = CPSTGlobal.ToInt32(xSectInfo.SelectSingleNode("sampleLength")?.InnerText.Trim());
                            sect.SourNO = CPSTGlobal.ToInt32(xSectInfo.SelectSingleNode("sourNO")?.InnerText.Trim());
                            sect.DestNO = CPSTGlobal.ToInt32(xSectInfo.SelectSingleNode("destNO")?.InnerText.Trim());
                            // Both start depths are divided by 1000 like the pile length, so
                            // "3500" becomes 3.5. The other section fields are stored unscaled.
                            sect.SourStartDepth = CPSTGlobal.ToSingle(xSectInfo.SelectSingleNode("sourStartDepth")?.InnerText.Trim()) / 1000;
                            sect.DestStartDepth = CPSTGlobal.ToSingle(xSectInfo.SelectSingleNode("destStartDepth")?.InnerText.Trim()) / 1000;
                            sect.SectName = xSectInfo.SelectSingleNode("sectName")?.InnerText.Trim() ?? "";
                            sect.JudgeType = CPSTGlobal.ToInt32(xSectInfo.SelectSingleNode("judgeType")?.InnerText.Trim());
                            sect.JudgeLiminalVal = CPSTGlobal.ToSingle(xSectInfo.SelectSingleNode("judgeLiminalVal")?.InnerText.Trim());
                            sectInfos.Add(sect);
                        }
                    }
                    // Correction values and pulley values below are copied field by field into the
                    // objects that already exist on pst.PstCfg.PrjCfg. No new objects are created
                    // for them.
                    XmlNode sysAmendNode = prjCfgNode.SelectSingleNode("sysAmend");
                    CPstSysAmend ca = pst.PstCfg.PrjCfg.SysAmend;
                    ca.PipeOutD = CPSTGlobal.ToSingle(sysAmendNode.SelectSingleNode("pipeOutD")?.InnerText.Trim());
                    ca.PipeInD = CPSTGlobal.ToSingle(sysAmendNode.SelectSingleNode("pipeInD")?.InnerText.Trim());
                    ca.ProbeOutD = CPSTGlobal.ToSingle(sysAmendNode.SelectSingleNode("probeOutD")?.InnerText.Trim());
                    ca.WaterV = CPSTGlobal.ToSingle(sysAmendNode.SelectSingleNode("waterV")?.InnerText.Trim());
                    ca.PipeV = CPSTGlobal.ToSingle(sysAmendNode.SelectSingleNode("pipeV")?.InnerText.Trim());
                    ca.AmendTime = CPSTGlobal.ToSingle(sysAmendNode.SelectSingleNode("amendTime")?.InnerText.Trim());

                    XmlNode pulleyInfoNode = prjCfgNode.SelectSingleNode("pulleyInfo");
                    CPstPulleyInfo cp = pst.PstCfg.PrjCfg.PullInfo;
                    cp.PulleyD = CPSTGlobal.ToSingle(pulleyInfoNode.SelectSingleNode("pulleyD")?.InnerText.Trim());
                    cp.LineD = CPSTGlobal.ToSingle(pulleyInfoNode.SelectSingleNode("lineD")?.InnerText.Trim());
                    cp.Perimeter = CPSTGlobal.ToSingle(pulleyInfoNode.SelectSingleNode("perimeter")?.InnerText.Trim());

                    // Each sect element becomes one CPstSectData entry holding its p elements in
                    // document order.
                    XmlNodeList sectList = sectsNode.SelectNodes("sect");
                    foreach (XmlNode xSect in sectList)
                    {
                        // A sect with no child nodes is skipped and adds no entry, so it does not
                        // use up a section-settings slot in the pairing below. A sect that has
                        // children but no p elements still adds an empty section.
                        if (xSect.ChildNodes.Count <= 0) continue;
                        XmlNodeList pointList = xSect.SelectNodes("p");
                        CPstSectData sectData = new CPstSectData();
                        //入库点信息
                        foreach (XmlNode xPoint in pointList)
                        {
                            CPstPointData pointData = new CPstPointData();
                            string pointText = xPoint.InnerText.Trim();
                            // Each point is one semicolon-separated record, and indices 0 to 10
                            // are read. Fewer than 11 fields makes strps[10] throw
                            // IndexOutOfRangeException. Any fields past index 10 are ignored.
                            string[] strps = pointText.Split(';');
                            pointData.Effectived = strps[0].Trim() == "1";
                            pointData.Index = CPSTGlobal.ToInt32(strps[1].Trim());
                            // Both depths are read as integers and then divided by 1000 in float,
                            // so "2500" gives 2.5. Pipe spacing is read as an integer and stored
                            // without scaling.
                            pointData.SourDepth = (float)CPSTGlobal.ToInt32(strps[2].Trim()) / 1000;
                            pointData.DestDepth = (float)CPSTGlobal.ToInt32(strps[3].Trim()) / 1000;
                            pointData.PipeSpacing = CPSTGlobal.ToInt32(strps[4].Trim());
                            pointData.SampleInterval = CPSTGlobal.ToSingle(strps[5].Trim());
                            pointData.FirstTimeIndex = CPSTGlobal.ToInt32(strps[6].Trim());
                            pointData.FirstAmpIndex = CPSTGlobal.ToInt32(strps[7].Trim());
                            pointData.Gain = CPSTGlobal.ToInt32(strps[8].Trim());
                            pointData.Delay = CPSTGlobal.ToSingle(strps[9].Trim());
                            // The waveform field is Base64 text that decodes to zlib-compressed
                            // bytes, and ZlibHelp.UnCompress turns those into the raw sample
                            // bytes.
                            byte[] btIn = Convert.FromBase64String(strps[10].Trim());
                            byte[] btout = ZlibHelp.UnCompress(btIn);
                            // Every two bytes form one sample, so 400 bytes give 200 samples. If
                            // the byte count is odd, the last BitConverter.ToInt16 call has only
                            // one byte left and throws.
                            for (int i = 0; i < btout.Length; i += 2)
                            {
                                // BitConverter reads the two bytes in the machine's byte order.
                                // The Int16 is widened to float, so each sample holds a whole
                                // number between -32768 and 32767 before clamping.
                                float val = BitConverter.ToInt16(btout, i);
                                if (float.IsNaN(val))
                                {
                                    val = 0;
                                }
                                // Samples are clamped into [-MaxPointVal, MaxPointVal]. Both
                                // passes use the raw Int16 value, so only values beyond that bound
                                // change.
                                if (val > PSTConstant.MaxPointVal)
                                {
                                    val = PSTConstant.MaxPointVal;
                                }
                                else if (val < (PSTConstant.MaxPointVal * -1))
                                {
                                    val = PSTConstant.MaxPointVal * -1;
                                }
                                // The same clamped value goes into Data and BackupData, so for
                                // every point both lists start out equal and the same length.
                                pointData.Data.Add(val);

                                //备份
                                pointData.BackupData.Add(val);
                            }
                            sectData.Points.Add(pointData);
                        }
                        // Sections are appended after any entries pst.SectData already holds.
                        pst.SectData.Add(sectData);
                    }
                    // Sections are matched to enabled section settings by position, starting at
                    // index 0 of the whole list. If SectData has more entries than sectInfos,
                    // sectInfos[i] throws ArgumentOutOfRangeException. Extra section settings are
                    // simply left unused.
                    for (int i = 0; i < pst.SectData.Count; i++)
                    {
                        pst.SectData[i].SectInfo = sectInfos[i];
                    }

                    //备份数据
                    //文件信息
                    CPstFileInfo bakFileCfg = pst.bakPstCfg.FileInfo;
                    // The backup configuration is filled by reading the same XML nodes again
                    // rather than by copying the working objects. The backup therefore holds
                    // separate objects with the values as loaded.
                    bakFileCfg.FileType = fileInfoNode.SelectSingleNode("fileType")?.InnerText.Trim() ?? "";
                    bakFileCfg.FileVer = fileInfoNode.SelectSingleNode("fileVer")?.InnerText.Trim() ?? "";
                    bakFileCfg.SoftName = fileInfoNode.SelectSingleNode("softName")?.InnerText.Trim() ?? "";
                    bakFileCfg.SoftVersion = fileInfoNode.SelectSingleNode("softVersion")?.InnerText.Trim() ?? "";
                    bakFileCfg.FpgaVersion = fileInfoNode.SelectSingleNode("fpgaVersion")?.InnerText.Trim() ?? "";

                    //工程信息
                    CPstJobInfo bakJob = pst.bakPstCfg.PrjCfg.JobInfo;
                    // The job fields are converted the same way as in the working pass, including
                    // the /1000 pile length and the required enableUpload.
                    bakJob.PrjName = jobInfoNode.SelectSingleNode("prjName")?.InnerText.Trim() ?? "";
                    bakJob.PileNO = jobInfoNode.SelectSingleNode("pileNo")?.InnerText.Trim() ?? "";
                    bakJob.SerialNo = jobInfoNode.SelectSingleNode("serialNo")?.InnerText.Trim() ?? "";
                    bakJob.PileLen = CPSTGlobal.ToSingle(jobInfoNode.SelectSingleNode("pileLen")?.InnerText.Trim()) / 1000;
                    bakJob.PileD = CPSTGlobal.ToSingle(jobInfoNode.SelectSingleNode("pileD")?.InnerText.Trim());
                    bakJob.PileD2 = CPSTGlobal.ToSingle(jobInfoNode.SelectSingleNode("pileD2")?.InnerText.Trim());
                    bakJob.DeviceNo = jobInfoNode.SelectSingleNode("deviceNo")?.InnerText.Trim() ?? "";
                    // As in the working pass, a missing enableUpload makes int.Parse throw. By
                    // this point the whole working configuration and section data have already
                    // been filled.
                    bakJob.EnableUpload = int.Parse(jobInfoNode.SelectSingleNode("enableUpload")?.InnerText.Trim() ?? string.Empty) == 1;
                    bakJob.BasicInfoId = jobInfoNode.SelectSingleNode("basicinfoId")?.InnerText.Trim() ?? "";
                    bakJob.TestTime =
                        CPSTGlobal.ParseTime(jobInfoNode.SelectSingleNode("testTime")?.InnerText.Trim());
                    bakJob.PileShape = CPSTGlobal.ToInt32(jobInfoNode.SelectSingleNode("pileShape")?.InnerText.Trim());
                    // The same rule applies as in the working copy: shape codes above 6 become 0.
                    if (bakJob.PileShape > 6)
                    {
                        bakJob.PileShape = 0;
                    }
                    bakJob.PlatformType = CPSTGlobal.ToInt32(jobInfoNode.SelectSingleNode("platformType")?.InnerText.Trim());
                    bakJob.Longitude = jobInfoNode.SelectSingleNode("longitude")?.InnerText.Trim() ?? "";
                    bakJob.Latitude = jobInfoNode.SelectSingleNode("latitude")?.InnerText.Trim() ?? "";
                    bakJob.heightDiffer = CPSTGlobal.ToSingle(jobInfoNode.SelectSingleNode("heightDiffer")?.InnerText.Trim());

                    //采集信息
                    CPstSampleInfo bakSample = pst.bakPstCfg.PrjCfg.SampleInfo;
                    // The same sampleInfo node is read again into the backup sampling settings,
                    // with the same "1"-only rule for the boolean flags.
                    bakSample.PipeCnt = CPSTGlobal.ToInt32(sampleInfoNode.SelectSingleNode("pipeCnt")?.InnerText.Trim());
                    bakSample.Angle = CPSTGlobal.ToInt32(sampleInfoNode.SelectSingleNode("angle")?.InnerText.Trim());
                    bakSample.Standard = CPSTGlobal.ToInt32(sampleInfoNode.SelectSingleNode("standard")?.InnerText.Trim());
                    bakSample.PsdUnit = CPSTGlobal.ToInt32(sampleInfoNode.SelectSingleNode("psdunit")?.InnerText.Trim());
                    bakSample.Gap = CPSTGlobal.ToSingle(sampleInfoNode.SelectSingleNode("gap")?.InnerText.Trim());
                    bakSample.TestMethod = CPSTGlobal.ToInt32(sampleInfoNode.SelectSingleNode("testMethod")?.InnerText.Trim());
                    bakSample.HighPass = CPSTGlobal.ToSingle(sampleInfoNode.SelectSingleNode("highPass")?.InnerText.Trim());
                    bakSample.LowPass = CPSTGlobal.ToSingle(sampleInfoNode.SelectSingleNode("lowPass")?.InnerText.Trim());
                    bakSample.DigitalFilter = sampleInfoNode.SelectSingleNode("digitalFilter")?.InnerText.Trim() == "1";
                    bakSample.SampleInterval = CPSTGlobal.ToSingle(sampleInfoNode.SelectSingleNode("sampleInterval")?.InnerText.Trim());
                    bakSample.SampleLength = CPSTGlobal.ToInt32(sampleInfoNode.SelectSingleNode("sampleLength")?.InnerText.Trim());
                    bakSample.PulseWidth = CPSTGlobal.ToSingle(sampleInfoNode.SelectSingleNode("pulseWidth")?.InnerText.Trim());
                    bakSample.PluseVoltage = CPSTGlobal.ToInt32(sampleInfoNode.SelectSingleNode("pluseVoltage")?.InnerText.Trim());
                    bakSample.SetRelayAfterTime = CPSTGlobal.ToInt32(sampleInfoNode.SelectSingleNode("setRelayAfterTime")?.InnerText.Trim());
                    bakSample.SetRelayPreTime = CPSTGlobal.ToInt32(sampleInfoNode.SelectSingleNode("setRelayPreTime")?.InnerText.Trim());
                    bakSample.TestItem = CPSTGlobal.ToInt32(sampleInfoNode.SelectSingleNode("testItem")?.InnerText.Trim());
                    bakSample.JudgeType = CPSTGlobal.ToInt32(sampleInfoNode.SelectSingleNode("judgeType")?.InnerText.Trim());
                    bakSample.EncoderConnectType = CPSTGlobal.ToInt32(sampleInfoNode.SelectSingleNode("encoderConnectType")?.InnerText.Trim());
                    bakSample.WaveShowReverse = sampleInfoNode.SelectSingleNode("waveShowReverse")?.InnerText.Trim() == "1";

                    //备份通道数据
                    foreach (XmlNode xChInfo in chInfoList)
                    {
                        // The same chInfo node list is walked again, but new channel objects are
                        // created. Changing a working channel therefore does not change its
                        // backup.
                        CPstChnnelInfo chinfo = new CPstChnnelInfo();
                        chinfo.Enable = xChInfo.SelectSingleNode("enable")?.InnerText.Trim() == "1";
                        chinfo.PipeIdx = CPSTGlobal.ToInt32(xChInfo.SelectSingleNode("pipeIdx")?.InnerText.Trim());
                        chinfo.PipeName = xChInfo.SelectSingleNode("pipeName")?.InnerText.Trim() ?? "";
                        chinfo.StartDepth =
                            CPSTGlobal.ToSingle(xChInfo.SelectSingleNode("startDepth")?.InnerText.Trim());
                        chinfo.PlugDepth = CPSTGlobal.ToSingle(xChInfo.SelectSingleNode("plugDepth")?.InnerText.Trim());
                        chinfo.ChLaunchStatus =
                            CPSTGlobal.ToInt32(xChInfo.SelectSingleNode("chLanuchState")?.InnerText.Trim());

                        pst.bakPstCfg.PrjCfg.ChInfoList.Add(chinfo);
                    }
                    //备份系统校正
                    CPstSysAmend bakca = pst.bakPstCfg.PrjCfg.SysAmend;
                    // The backup correction values are read again from the same sysAmend node into
                    // the backup's own object.
                    bakca.PipeOutD = CPSTGlobal.ToSingle(sysAmendNode.SelectSingleNode("pipeOutD")?.InnerText.Trim());
                    bakca.PipeInD = CPSTGlobal.ToSingle(sysAmendNode.SelectSingleNode("pipeInD")?.InnerText.Trim());
                    bakca.ProbeOutD = CPSTGlobal.ToSingle(sysAmendNode.SelectSingleNode("probeOutD")?.InnerText.Trim());
                    bakca.WaterV = CPSTGlobal.ToSingle(sysAmendNode.SelectSingleNode("waterV")?.InnerText.Trim());
                    bakca.PipeV = CPSTGlobal.ToSingle(sysAmendNode.SelectSingleNode("pipeV")?.InnerText.Trim());
                    bakca.AmendTime = CPSTGlobal.ToSingle(sysAmendNode.SelectSingleNode("amendTime")?.InnerText.Trim());
                    //备份扫描轮信息
                    CPstPulleyInfo bakcp = pst.bakPstCfg.PrjCfg.PullInfo;
                    // The backup pulley values are read again from the same pulleyInfo node.
                    bakcp.PulleyD = CPSTGlobal.ToSingle(pulleyInfoNode.SelectSingleNode("pulleyD")?.InnerText.Trim());
                    bakcp.LineD = CPSTGlobal.ToSingle(pulleyInfoNode.SelectSingleNode("lineD")?.InnerText.Trim());
                    bakcp.Perimeter = CPSTGlobal.ToSingle(pulleyInfoNode.SelectSingleNode("perimeter")?.InnerText.Trim());
                    //备份剖面数据
                    foreach (XmlNode xSect in sectList)
                    {
                        // The skip rule is the same as in the working pass, so the backup ends up
                        // with the same number of sections in the same order as pst.SectData.
                        if (xSect.ChildNodes.Count <= 0) continue;
                        XmlNodeList pointList = xSect.SelectNodes("p");
                        CPstSectData sectData = new CPstSectData();
                        //入库点信息
                        foreach (XmlNode xPoint in pointList)
                        {
                            CPstPointData pointData = new CPstPointData();
                            string pointText = xPoint.InnerText.Trim();
                            string[] strps = pointText.Split(';');
                            pointData.Effectived = strps[0].Trim() == "1";
                            pointData.Index = CPSTGlobal.ToInt32(strps[1].Trim());
                            pointData.SourDepth = (float)CPSTGlobal.ToInt32(strps[2].Trim()) / 1000;
                            pointData.DestDepth = (float)CPSTGlobal.ToInt32(strps[3].Trim()) / 1000;
                            pointData.PipeSpacing = CPSTGlobal.ToInt32(strps[4].Trim());
                            pointData.SampleInterval = CPSTGlobal.ToSingle(strps[5].Trim());
                            pointData.FirstTimeIndex = CPSTGlobal.ToInt32(strps[6].Trim());
                            pointData.FirstAmpIndex = CPSTGlobal.ToInt32(strps[7].Trim());
                            pointData.Gain = CPSTGlobal.ToInt32(strps[8].Trim());
                            pointData.Delay = CPSTGlobal.ToSingle(strps[9].Trim());
                            // The same Base64 and zlib decoding is repeated, so any failure that
                            // happens here would already have been thrown in the working pass.
                            byte[] btIn = Convert.FromBase64String(strps[10].Trim());
                            byte[] btout = ZlibHelp.UnCompress(btIn);
                            for (int i = 0; i < btout.Length; i += 2)
                            {
                                float val = BitConverter.ToInt16(btout, i);
                                if (float.IsNaN(val))
                                {
                                    val = 0;
                                }
                                // The backup samples are read as the main pass reads them, so
                                // the backup waveform equals the displayed one.
                                if (val > PSTConstant.MaxPointVal)
                                {
                                    val = PSTConstant.MaxPointVal;
                                }
                                else if (val < (PSTConstant.MaxPointVal * -1))
                                {
                                    val = PSTConstant.MaxPointVal * -1;
                                }
                                // Backup points also fill both their own Data and BackupData
                                // lists, in the same way as the working points.
                                pointData.Data.Add(val);

                                //备份
                                pointData.BackupData.Add(val);
                            }
                            sectData.Points.Add(pointData);
                        }
                        // The new sections are appended to pst.bakSectData and stay separate from
                        // the working section objects.
                        pst.bakSectData.Add(sectData);
                    }
                    // The backup sections receive the very same CPstSectInfo objects as the
                    // working sections. Because no copy is made, a change to a section's settings
                    // through either list shows up in the other.
                    for (int i = 0; i < pst.bakSectData.Count; i++)
                    {
                        pst.bakSectData[i].SectInfo = sectInfos[i];
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is logged to the console and rethrown with its original stack
                // trace, so callers still see the failure. pst keeps whatever was filled before
                // the failing step.
                Console.WriteLine(ex);
                throw;
            }
        }

        /// <summary>
        /// Saves to pst.CurFileName by passing it to SaveAsFile.
        /// </summary>
        public void SaveFile(CPstFileData pst)
        {
            SaveAsFile(pst, pst.CurFileName);
        }

        /// <summary>
        /// Writing is delegated entirely to SaveNewPssFile with the given path. This class adds no
        /// format logic of its own for saving.
        /// </summary>
        public void SaveAsFile(CPstFileData pst, string file)
        {
            SaveNewPssFile(pst, file);
        }
    }
}
