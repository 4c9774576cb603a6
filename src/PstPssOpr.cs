/*
 * Fills a CPstFileData object from a pile sonic-logging XML document and saves that object back
 * out. ReadData walks the pst root's fileInfo, jobSetting, deviceInfo and sect elements in a fixed
 * order: file info, sample settings, job and pile info, channel list, system corrections, pulley
 * info, and then per-section settings, defects, judge values and measuring points. The waveform
 * samples for each point are not in the XML; they come from a companion file named by the current
 * path plus ConstantVal.SuffixPsr, read through ReadPstPointData. Enabled sectInfo entries and
 * enabled sectData entries are paired by position, so both must list the enabled sections in the
 * same order. SaveFile and SaveAsFile both hand the object to SaveNewPssFile.
 */
namespace TorleRo
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Xml;

    /// <summary>
    /// 桩的声测法数据处理类
    /// </summary>
    public class PstPssOpr : OprParam, IDataOpr
    {
        /// <summary>
        /// Only keeps the document; nothing is parsed until ReadData is called.
        /// </summary>
        public PstPssOpr(System.Xml.XmlDocument xml)
        {
            Xml = xml;
        }

        /// <summary>
        /// 读取入XML
        /// </summary>
        /// <param name="pst"></param>
        public void ReadData(CPstFileData pst)
        {
            // A document without a pst root leaves pst untouched and returns without an error.
            var root = Xml.SelectSingleNode("pst");
            if (root == null)
            {
                return;
            }
            // These four elements are dereferenced later without null checks, so a document
            // missing any of them throws, and the catch below logs and rethrows.
            var fileInfo = root.SelectSingleNode("fileInfo");
            var jobSettingInfo = root.SelectSingleNode("jobSetting");
            var deviceInfo = root.SelectSingleNode("deviceInfo");
            var sectNode = root.SelectSingleNode("sect");
            try
            {
                //pstFileInfo
                CPstFileInfo pstFileInfo = pst.PstCfg.FileInfo;
                // Text values are trimmed, and a missing child element becomes an empty string.
                pstFileInfo.FileType = fileInfo.SelectSingleNode("fileType")?.InnerText.Trim() ?? "";
                pstFileInfo.FileVer = fileInfo.SelectSingleNode("fileVer")?.InnerText.Trim() ?? "";
                pstFileInfo.SoftName = fileInfo.SelectSingleNode("softName")?.InnerText.Trim() ?? "";
                pstFileInfo.SoftVersion = fileInfo.SelectSingleNode("softVersion")?.InnerText.Trim() ?? "";
                pstFileInfo.FpgaVersion = fileInfo.SelectSingleNode("fpgaVersion")?.InnerText.Trim() ?? "";

                //pstsampleInfo
                CPstSampleInfo pstsampleInfo = pst.PstCfg.PrjCfg.SampleInfo;
                // Some element names differ from the fields they feed: move fills Gap and testMode
                // fills TestMethod.
                pstsampleInfo.Standard = CPSTGlobal.ToInt32(jobSettingInfo.SelectSingleNode("standard")?.InnerText.Trim());
                pstsampleInfo.PsdUnit = CPSTGlobal.ToInt32(jobSettingInfo.SelectSingleNode("psdunit")?.InnerText.Trim());
                pstsampleInfo.Gap = CPSTGlobal.ToSingle(jobSettingInfo.SelectSingleNode("move")?.InnerText.Trim());
                pstsampleInfo.TestMethod = CPSTGlobal.ToInt32(jobSettingInfo.SelectSingleNode("testMode")?.InnerText.Trim());
                pstsampleInfo.HighPass = CPSTGlobal.ToSingle(jobSettingInfo.SelectSingleNode("highPass")?.InnerText.Trim());
                pstsampleInfo.LowPass = CPSTGlobal.ToSingle(jobSettingInfo.SelectSingleNode("lowPass")?.InnerText.Trim());
                // Only the exact text "1" turns the filter on; any other text or a missing element
                // gives false.
                pstsampleInfo.DigitalFilter = jobSettingInfo.SelectSingleNode("digitalFilter")?.InnerText.Trim() == "1";
                pstsampleInfo.SampleInterval = CPSTGlobal.ToSingle(jobSettingInfo.SelectSingleNode("interval")?.InnerText.Trim());
                pstsampleInfo.SampleLength = CPSTGlobal.ToInt32(jobSettingInfo.SelectSingleNode("sampleLength")?.InnerText.Trim());
                pstsampleInfo.PulseWidth = CPSTGlobal.ToSingle(jobSettingInfo.SelectSingleNode("pulseWidth")?.InnerText.Trim());
                pstsampleInfo.PluseVoltage = CPSTGlobal.ToInt32(jobSettingInfo.SelectSingleNode("pluseVoltage")?.InnerText.Trim());

                // pipeInfo must exist because its children are read directly, and it is read again
                // later for ChannelNames.
                var pipeInfoNode = jobSettingInfo.SelectSingleNode("pipeInfo");
                pstsampleInfo.PipeCnt = CPSTGlobal.ToInt32(pipeInfoNode.SelectSingleNode("pipeCnt")?.InnerText.Trim());
                pstsampleInfo.Angle = CPSTGlobal.ToInt32(pipeInfoNode.SelectSingleNode("angle")?.InnerText.Trim());

                //pstjobInfo
                CPstJobInfo pstjobInfo = pst.PstCfg.PrjCfg.JobInfo;
                // jobInfo must exist, for the same reason as pipeInfo.
                var jobInfoNode = jobSettingInfo.SelectSingleNode("jobInfo");
                pstjobInfo.PrjName = jobInfoNode.SelectSingleNode("prjName")?.InnerText.Trim() ?? "";
                pstjobInfo.Company = jobInfoNode.SelectSingleNode("company")?.InnerText.Trim() ?? "";
                pstjobInfo.Person = jobInfoNode.SelectSingleNode("person")?.InnerText.Trim() ?? "";
                pstjobInfo.Projector = jobInfoNode.SelectSingleNode("projector")?.InnerText.Trim() ?? "";
                pstjobInfo.Construction = jobInfoNode.SelectSingleNode("construction")?.InnerText.Trim() ?? "";
                pstjobInfo.Builder = jobInfoNode.SelectSingleNode("builder")?.InnerText.Trim() ?? "";
                pstjobInfo.Attorney = jobInfoNode.SelectSingleNode("attorney")?.InnerText.Trim() ?? "";
                pstjobInfo.Supervisor = jobInfoNode.SelectSingleNode("supervisor")?.InnerText.Trim() ?? "";
                pstjobInfo.Certificate = jobInfoNode.SelectSingleNode("certificate")?.InnerText.Trim() ?? "";
                pstjobInfo.Contract = jobInfoNode.SelectSingleNode("contract")?.InnerText.Trim() ?? "";
                // testDate is preferred; testTime is used only when testDate is missing or empty,
                // and whichever is found goes to CPSTGlobal.ParseTime.
                string dateStr = jobInfoNode.SelectSingleNode("testDate")?.InnerText.Trim();
                if (string.IsNullOrEmpty(dateStr))//兼容老代码中的testTime
                {
                    dateStr = jobInfoNode.SelectSingleNode("testTime")?.InnerText.Trim();
                }
                pstjobInfo.TestTime = CPSTGlobal.ParseTime(dateStr);

                // pileInfo must exist, because its children are read without null checks.
                var pileNode = jobSettingInfo.SelectSingleNode("pileInfo");
                pstjobInfo.PileNO = pileNode.SelectSingleNode("pileNO")?.InnerText.Trim() ?? "";
                pstjobInfo.PileLen = CPSTGlobal.ToSingle(pileNode.SelectSingleNode("pileLen")?.InnerText.Trim());
                pstjobInfo.PileD = CPSTGlobal.ToSingle(pileNode.SelectSingleNode("pileD")?.InnerText.Trim());
                pstjobInfo.BuildingDate = CPSTGlobal.ParseTime(pileNode.SelectSingleNode("buildingDate")?.InnerText.Trim());
                pstjobInfo.PileD2 = CPSTGlobal.ToSingle(pileNode.SelectSingleNode("pileD2")?.InnerText.Trim());
                pstjobInfo.PileShape = CPSTGlobal.ToInt32(pileNode.SelectSingleNode("pileShape")?.InnerText.Trim());
                // Shape codes above 6 fall back to 0, so 9 becomes 0 while 6 is kept; negative
                // codes are not changed.
                pstjobInfo.PileShape = pstjobInfo.PileShape > 6 ? 0 : pstjobInfo.PileShape;//异形桩类型错误时兼容
                pstjobInfo.PileType = CPSTGlobal.ToInt32(pileNode.SelectSingleNode("pileType")?.InnerText.Trim());
                // The tense element supplies DesignStrength.
                pstjobInfo.DesignStrength = CPSTGlobal.ToInt32(pileNode.SelectSingleNode("tense")?.InnerText.Trim());
                pstjobInfo.TopElevation = CPSTGlobal.ToSingle(pileNode.SelectSingleNode("topElevation")?.InnerText.Trim());
                pstjobInfo.BottomElevation = CPSTGlobal.ToSingle(pileNode.SelectSingleNode("bottomElevation")?.InnerText.Trim());
                pstjobInfo.Integrity = CPSTGlobal.ToInt32(pileNode.SelectSingleNode("integrity")?.InnerText.Trim());
                pstjobInfo.DirectionName = CPSTGlobal.ToInt32(pileNode.SelectSingleNode("directionName")?.InnerText.Trim());

                //pstchInfoList
                List<CPstChnnelInfo> chInfoList = pst.PstCfg.PrjCfg.ChInfoList;
                // Channels are appended to the existing list in the order the file lists them.
                XmlNodeList chInfoNodeList = jobSettingInfo.SelectNodes("chInfo");
                foreach (XmlNode item in chInfoNodeList)
                {
                    CPstChnnelInfo pstchnnelInfo = new CPstChnnelInfo();
                    pstchnnelInfo.Enable = item.SelectSingleNode("enable")?.InnerText.Trim() == "1";
                    pstchnnelInfo.PipeIdx = CPSTGlobal.ToInt32(item.SelectSingleNode("pipeNo")?.InnerText.Trim());
                    pstchnnelInfo.StartDepth = CPSTGlobal.ToSingle(item.SelectSingleNode("startDepth")?.InnerText.Trim());
                    // The plug depth starts out equal to the start depth read from the file.
                    pstchnnelInfo.PlugDepth = pstchnnelInfo.StartDepth;
                    pstchnnelInfo.ChLaunchStatus = CPSTGlobal.ToInt32(item.SelectSingleNode("chLaunchStatus")?.InnerText.Trim());
                    chInfoList.Add(pstchnnelInfo);
                }

                // The list is sorted only when an enabled channel's position differs from its
                // PipeIdx. For example, enabled channels listed with PipeIdx 1 then 0 trigger the
                // sort, but disabled channels out of place do not. List.Sort is not stable, so
                // channels that share a PipeIdx may end up in either order.
                bool flagChAdjust = chInfoList.Where((t, j) => t.PipeIdx != j && t.Enable).Any();
                if (flagChAdjust)
                {
                    //检测到通道信息配置错误，开始调整
                    // The channels are put in PipeIdx order, so each one's position is its pipe
                    // number whatever order the file lists them in.
                    chInfoList.Sort((a, b) => a.PipeIdx.CompareTo(b.PipeIdx));
                }

                // Names are given by list position after any sort. With "A;B" and three channels
                // the names are A, B and 3. Surplus names are ignored, and an empty piece such as
                // the middle of "A;;B" yields an empty name.
                string channelNames = pipeInfoNode.SelectSingleNode("ChannelNames")?.InnerText.Trim();
                List<string> pipenames = new List<string>();
                if (!string.IsNullOrEmpty(channelNames))
                {
                    pipenames.AddRange(channelNames.Split(';'));
                    for (int i = 0; i < chInfoList.Count; i++)
                    {
                        chInfoList[i].PipeName = i >= pipenames.Count ? (i + 1).ToString() : pipenames[i];
                    }
                }
                else
                {
                    // Without ChannelNames, channels are numbered from 1 in list order.
                    int i = 1;
                    foreach (var item in chInfoList)
                    {
                        item.PipeName = i.ToString();
                        i++;
                    }
                }

                //pstsysAmend
                CPstSysAmend pstsysAmend = pst.PstCfg.PrjCfg.SysAmend;
                // sysAmend and pulleyInfo may be missing because they are read through ?., but
                // deviceInfo itself must exist.
                var sysAmendInfo = deviceInfo.SelectSingleNode("sysAmend");
                pstsysAmend.PipeOutD = CPSTGlobal.ToSingle(sysAmendInfo?.SelectSingleNode("pipeOutD")?.InnerText.Trim());
                pstsysAmend.PipeInD = CPSTGlobal.ToSingle(sysAmendInfo?.SelectSingleNode("pipeInD")?.InnerText.Trim());
                pstsysAmend.ProbeOutD = CPSTGlobal.ToSingle(sysAmendInfo?.SelectSingleNode("probeOutD")?.InnerText.Trim());
                pstsysAmend.WaterV = CPSTGlobal.ToSingle(sysAmendInfo?.SelectSingleNode("waterV")?.InnerText.Trim());
                pstsysAmend.PipeV = CPSTGlobal.ToSingle(sysAmendInfo?.SelectSingleNode("pipeV")?.InnerText.Trim());
                pstsysAmend.AmendTime = CPSTGlobal.ToSingle(sysAmendInfo?.SelectSingleNode("amendTime")?.InnerText.Trim());

                //pstpullInfo
                CPstPulleyInfo pstpullInfo = pst.PstCfg.PrjCfg.PullInfo;
                var pulleyInfoNode = deviceInfo.SelectSingleNode("pulleyInfo");
                pstpullInfo.PulleyD = CPSTGlobal.ToSingle(pulleyInfoNode?.SelectSingleNode("pulleyD")?.InnerText.Trim());
                pstpullInfo.LineD = CPSTGlobal.ToSingle(pulleyInfoNode?.SelectSingleNode("lineD")?.InnerText.Trim());
                pstpullInfo.Perimeter = CPSTGlobal.ToSingle(pulleyInfoNode?.SelectSingleNode("perimeter")?.InnerText.Trim());

                //sectInfo
                XmlNodeList sectInfoNodeList = jobSettingInfo.SelectNodes("sectInfo");
                List<CPstSectInfo> sectInfos = new List<CPstSectInfo>();
                foreach (XmlNode item in sectInfoNodeList)
                {
                    var enable = item.SelectSingleNode("enable")?.InnerText.Trim() == "1";
                    if (enable)
                    {
                        CPstSectInfo pstsectInfo = new CPstSectInfo();
                        pstsectInfo.Enable = enable;
                        pstsectInfo.PipeSpacing = CPSTGlobal.ToSingle(item.SelectSingleNode("pipeSpacing")?.InnerText.Trim());
                        pstsectInfo.Delay = CPSTGlobal.ToSingle(item.SelectSingleNode("delay")?.InnerText.Trim());
                        pstsectInfo.Gain = CPSTGlobal.ToInt32(item.SelectSingleNode("gain")?.InnerText.Trim());
                        pstsectInfo.SysDelay = CPSTGlobal.ToSingle(item.SelectSingleNode("sysDelay")?.InnerText.Trim());
                        sectInfos.Add(pstsectInfo);
                    }
                }

                //sectData
                string psrPath = pst.CurFilePath + ConstantVal.SuffixPsr;
                // A length of -1 marks a missing waveform file and turns off the upper-bound part
                // of the range check below.
                long psrLength = File.Exists(psrPath) ? new FileInfo(psrPath).Length : -1;
                // idx counts enabled sectData entries and picks the matching sectInfos entry. More
                // enabled sectData than enabled sectInfo makes sectInfos[idx] throw
                // ArgumentOutOfRangeException.
                int idx = 0;
                XmlNodeList sectDataList = sectNode.SelectNodes("sectData");
                foreach (XmlNode item in sectDataList)
                {
                    var enable = item.SelectSingleNode("enable")?.InnerText.Trim() == "1";
                    if (enable)
                    {
                        CPstSectData data = new CPstSectData();

                        // The sectInfo object read earlier is completed here with fields from
                        // sectData and becomes this section's SectInfo.
                        CPstSectInfo pstSectInfo = sectInfos[idx];
                        pstSectInfo.SectNo = CPSTGlobal.ToInt32(item.SelectSingleNode("sectNo")?.InnerText.Trim());
                        string tmpSectName = item.SelectSingleNode("sectName")?.InnerText.Trim() ?? "";
                        pstSectInfo.SourNO = CPSTGlobal.ToInt32(item.SelectSingleNode("sourNO")?.InnerText.Trim());
                        pstSectInfo.DestNO = CPSTGlobal.ToInt32(item.SelectSingleNode("destNO")?.InnerText.Trim());
                        // An empty name is built from the two channel names, using SourNO and
                        // DestNO as zero-based indices into the possibly sorted chInfoList. With
                        // names 1, 2, 3, SourNO 0 and DestNO 2 give "1-3". The indices are only
                        // used here, so an out-of-range value throws only when the name is empty.
                        pstSectInfo.SectName = string.IsNullOrEmpty(tmpSectName) ? $"{chInfoList[pstSectInfo.SourNO].PipeName}-{chInfoList[pstSectInfo.DestNO].PipeName}" : tmpSectName;
                        pstSectInfo.SourStartDepth = CPSTGlobal.ToSingle(item.SelectSingleNode("sourStartDepth")?.InnerText.Trim());
                        pstSectInfo.DestStartDepth = CPSTGlobal.ToSingle(item.SelectSingleNode("destStartDepth")?.InnerText.Trim());

                        //计算高差
                        if (pstSectInfo.Enable && Math.Abs(pstSectInfo.SourStartDepth - pstSectInfo.DestStartDepth) > pstjobInfo.heightDiffer)
                        {
                            pstjobInfo.heightDiffer = Math.Abs(pstSectInfo.SourStartDepth - pstSectInfo.DestStartDepth);
                        }

                        data.SectInfo = pstSectInfo;
                        // The section is added before its defects and points are filled; the same
                        // object is later filled in, so those later assignments still reach
                        // pst.SectData.
                        pst.SectData.Add(data);

                        //pstdefectList
                        XmlNodeList defectNodeList = item.SelectNodes("defectList");
                        List<CPstDefect> defects = new List<CPstDefect>();
                        foreach (XmlNode defectNode in defectNodeList)
                        {
                            // The Depth element supplies StartDepth. Type and Grade are cast
                            // straight from integers, so the enum range is not checked.
                            CPstDefect pstdefect = new CPstDefect(0f);
                            pstdefect.Type = (EDefectType)CPSTGlobal.ToInt32(defectNode.SelectSingleNode("Type")?.InnerText.Trim());
                            pstdefect.Grade = (EDefectGrade)CPSTGlobal.ToInt32(defectNode.SelectSingleNode("Grade")?.InnerText.Trim());
                            pstdefect.StartDepth = CPSTGlobal.ToSingle(defectNode.SelectSingleNode("Depth")?.InnerText.Trim());
                            pstdefect.EndDepth = CPSTGlobal.ToSingle(defectNode.SelectSingleNode("endDepth")?.InnerText.Trim());
                            pstdefect.Desc = defectNode.SelectSingleNode("Desc")?.InnerText.Trim() ?? "";
                            defects.Add(pstdefect);
                        }
                        data.DefectList = defects;

                        //standarJudge
                        CPstStandardJudge basejudge = data.StandardJudge;
                        var judgeNode = item.SelectSingleNode("StandardJudge");
                        // The judge element and each of its values may be missing; a missing one
                        // reads as 0 or false.
                        basejudge.IsManualVC = CPSTGlobal.ToInt32(judgeNode?.SelectSingleNode("isManualVC")?.InnerText.Trim()) == 1;
                        basejudge.StandradVC = CPSTGlobal.ToSingle(judgeNode?.SelectSingleNode("standradVC")?.InnerText.Trim());
                        basejudge.ManualVC = CPSTGlobal.ToSingle(judgeNode?.SelectSingleNode("manualVC")?.InnerText.Trim());
                        basejudge.IsManualAC = CPSTGlobal.ToInt32(judgeNode?.SelectSingleNode("isManualAC")?.InnerText.Trim()) == 1;
                        basejudge.StandradAC = CPSTGlobal.ToSingle(judgeNode?.SelectSingleNode("standradAC")?.InnerText.Trim());
                        basejudge.ManualAC = CPSTGlobal.ToSingle(judgeNode?.SelectSingleNode("manualAC")?.InnerText.Trim());
                        basejudge.IsManualPSD = CPSTGlobal.ToInt32(judgeNode?.SelectSingleNode("isManualPSD")?.InnerText.Trim()) == 1;
                        basejudge.StandradPSD = CPSTGlobal.ToSingle(judgeNode?.SelectSingleNode("standradPSD")?.InnerText.Trim());
                        basejudge.ManualPSD = CPSTGlobal.ToSingle(judgeNode?.SelectSingleNode("manualPSD")?.InnerText.Trim());
                        basejudge.IsManualHF = CPSTGlobal.ToInt32(judgeNode?.SelectSingleNode("isManualHF")?.InnerText.Trim()) == 1;
                        basejudge.StandradHF = CPSTGlobal.ToSingle(judgeNode?.SelectSingleNode("standradHF")?.InnerText.Trim());
                        basejudge.ManualHF = CPSTGlobal.ToSingle(judgeNode?.SelectSingleNode("manualHF")?.InnerText.Trim());
                        basejudge.IsJoinCal = judgeNode?.SelectSingleNode("isJoinCal")?.InnerText.Trim() == "1";
                        basejudge.SingleSectStandradVc = CPSTGlobal.ToSingle(judgeNode?.SelectSingleNode("singleSectStandradVc")?.InnerText.Trim());
                        basejudge.SingleSectManualVc = CPSTGlobal.ToSingle(judgeNode?.SelectSingleNode("singleSectManualVc")?.InnerText.Trim());
                        // This is the last judge value. Everything from here on describes the
                        // section's measuring points.
                        basejudge.ListWaveAmpFactor = CPSTGlobal.ToInt32(judgeNode?.SelectSingleNode("listWaveAmpFactor")?.InnerText.Trim());


                        //pointData 
                        XmlNodeList pointDataList = item.SelectNodes("points");
                        foreach (XmlNode pointNode in pointDataList)
                        {
                            CPstPointData pstpoint = new CPstPointData();
                            // Points are added in file order, and negative depths are clamped to
                            // 0, so -0.05 is stored as 0.
                            pstpoint.Index = CPSTGlobal.ToInt32(pointNode.SelectSingleNode("index")?.InnerText.Trim());
                            pstpoint.SourDepth = CPSTGlobal.ToSingle(pointNode.SelectSingleNode("sourDepth")?.InnerText.Trim());
                            pstpoint.SourDepth = pstpoint.SourDepth < 0 ? 0f : pstpoint.SourDepth;
                            pstpoint.DestDepth = CPSTGlobal.ToSingle(pointNode.SelectSingleNode("destDepth")?.InnerText.Trim());
                            pstpoint.DestDepth = pstpoint.DestDepth < 0 ? 0f : pstpoint.DestDepth;
                            pstpoint.PipeSpacing = CPSTGlobal.ToSingle(pointNode.SelectSingleNode("pipeSpacing")?.InnerText.Trim());
                            pstpoint.SampleInterval = CPSTGlobal.ToSingle(pointNode.SelectSingleNode("interval")?.InnerText.Trim());
                            pstpoint.FirstTimeIndex = CPSTGlobal.ToInt32(pointNode.SelectSingleNode("TimeIndex")?.InnerText.Trim());
                            pstpoint.FirstAmpVal = CPSTGlobal.ToSingle(pointNode.SelectSingleNode("firstAmpVal")?.InnerText.Trim());
                            pstpoint.FirstAmpIndex = CPSTGlobal.ToInt32(pointNode.SelectSingleNode("firstAmpIndex")?.InnerText.Trim());
                            pstpoint.Gain = CPSTGlobal.ToInt32(pointNode.SelectSingleNode("gain")?.InnerText.Trim());
                            pstpoint.Delay = CPSTGlobal.ToSingle(pointNode.SelectSingleNode("delay")?.InnerText.Trim());
                            // Unlike the other values, these two use long.Parse and int.Parse
                            // directly. A missing element becomes an empty string, and that,
                            // non-numeric text or an out-of-range number throws.
                            long fileIndex = long.Parse(pointNode.SelectSingleNode("fileIndex")?.InnerText.Trim() ?? string.Empty);
                            int sampleLen = int.Parse(pointNode.SelectSingleNode("sampleLen")?.InnerText.Trim() ?? string.Empty);
                            // Both values are compared with the file length in bytes. With a
                            // length of 1000, fileIndex 800 and sampleLen 300 fail because 300 >
                            // 1000 - 800. The subtraction form keeps the sum from overflowing.
                            // When the file is missing, only the sign checks apply.
                            if (fileIndex < 0 || sampleLen < 0 || (psrLength >= 0 && (fileIndex > psrLength || sampleLen > psrLength - fileIndex)))
                            {
                                throw new InvalidDataException("波形数据位置超出文件范围");
                            }
                            // pstpoint is passed by ref, so the point added to the list is
                            // whatever instance ReadPstPointData leaves in the variable.
                            ReadPstPointData(psrPath, ref pstpoint, sampleLen, fileIndex);


                            data.Points.Add(pstpoint);
                            // The samples now in Data are appended to BackupData, a separate list,
                            // so later edits to the Data list do not change it.
                            pstpoint.BackupData.AddRange(pstpoint.Data);
                        }

                        // idx moves on only for enabled sections, which keeps it in step with
                        // sectInfos.
                        idx++;
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is written to the console and rethrown with its stack intact. pst
                // may already hold some of the data, since sections and channels are added as they
                // are read.
                System.Console.WriteLine(ex);
                throw;
            }
        }

        /// <summary>
        /// 保存成xml
        /// </summary>
        /// <param name="pst"></param>
        public void SaveFile(CPstFileData pst)
        {
            // Saves to pst.CurFileName. ReadData builds the waveform path from pst.CurFilePath
            // instead, which is a different property.
            SaveAsFile(pst, pst.CurFileName);
        }

        public void SaveAsFile(CPstFileData pst, string file)
        {
            // The explicit file name goes straight to SaveNewPssFile, which does all of the
            // writing.
            SaveNewPssFile(pst, file);
        }
    }
}
