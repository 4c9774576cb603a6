/*
 * Loads a measurement document from an XML tree whose root element is "pss" into a CPstFileData,
 * and sends saving on to one of two writers according to the file name. ReadData walks the tree
 * top-down: file info, project settings (job, sampling, channels, enabled section settings, system
 * correction, pulley), then per-section defects, judging criteria and wave points whose samples
 * arrive as Base64 text of zlib-compressed 16-bit values. Section settings and section data are
 * collected separately and joined afterwards by position, so their counts and order must line up.
 * An optional "bakInfo" block repeats the same layout and fills the parallel bakPstCfg and
 * bakSectData members. The constructor must have stored the document before ReadData is called,
 * because ReadData reads only the stored Xml.
 */
using System;
using System.IO;
using System.Xml;

using System.Collections.Generic;
using System.Linq;

namespace TorleRo
{
    /// <summary>
    /// Reader and saver for one parsed document: the XML is handed in once at construction and each
    /// ReadData call copies its contents into the CPstFileData it is given, while SaveFile and
    /// SaveAsFile choose a writer from the target path.
    /// </summary>
    [Serializable]
    public class PssOpr : TorleRo.OprParam, TorleRo.IDataOpr
    {
        /// <summary>
        /// Only keeps the document; no parsing happens here. A null document is accepted and fails
        /// later, when ReadData calls SelectSingleNode on it outside the try block, so that failure
        /// is not written to the console.
        /// </summary>
        public PssOpr(XmlDocument xml)
        {
            // ReadData reads this member, so whatever is assigned here is the single source of all
            // later reads.
            Xml = xml;
        }

        /// <summary>
        /// Fills pst in place, writing into the sub-objects already hanging off pst.PstCfg and
        /// appending to its lists, never clearing them first; reading twice into the same pst
        /// therefore duplicates channels and sections and shifts the later pairing of settings to
        /// sections.
        /// </summary>
        public void ReadData(TorleRo.CPstFileData pst)
        {
            // XmlDocument.SelectSingleNode("pss") matches only a root element named pss; if the
            // root has any other name the method returns without touching pst and without any
            // error.
            XmlNode root = Xml.SelectSingleNode("pss");
            if (root != null)
            {
                // Every failure inside is written to the console and rethrown unchanged, so pst
                // may be left partly filled when the caller sees the exception.
                try
                {
                    // fileInfo, prjCfg and sects are required: if one is missing its variable is
                    // null and the first dereference below throws a NullReferenceException, which
                    // the catch logs and rethrows.
                    XmlNode fileNode = root.SelectSingleNode("fileInfo");
                    XmlNode prjNode = root.SelectSingleNode("prjCfg");
                    XmlNode sectsNode = root.SelectSingleNode("sects");
                    // Unlike the three nodes above, bakInfo may be absent; the backup section
                    // further down runs only when it exists.
                    XmlNode bakNode = root.SelectSingleNode("bakInfo"); //备份数据

                    // 文件信息
                    TorleRo.CPstFileInfo fileInfo = pst.PstCfg.FileInfo;
                    // Pattern for text fields: a missing child yields null through ?. and then ""
                    // through ??, and a present one has surrounding whitespace trimmed, so
                    // <fileType> A </fileType> gives "A".
                    fileInfo.FileType = fileNode.SelectSingleNode("fileType")?.InnerText.Trim() ?? "";
                    fileInfo.FileVer = fileNode.SelectSingleNode("fileVer")?.InnerText.Trim() ?? "";
                    fileInfo.SoftName = fileNode.SelectSingleNode("softName")?.InnerText.Trim() ?? "";
                    fileInfo.SoftVersion = fileNode.SelectSingleNode("softVersion")?.InnerText.Trim() ?? "";
                    fileInfo.FpgaVersion = fileNode.SelectSingleNode("fpgaVersion")?.InnerText.Trim() ?? "";

                    //工程属性信息
                    TorleRo.CPstJobInfo jobInfo = pst.PstCfg.PrjCfg.JobInfo;
                    XmlNode jobInfoNode = prjNode.SelectSingleNode("jobInfo");
                    jobInfo.PrjName = jobInfoNode.SelectSingleNode("prjName")?.InnerText.Trim() ?? "";
                    jobInfo.PileNO = jobInfoNode.SelectSingleNode("pileNo")?.InnerText.Trim() ?? "";
                    jobInfo.SerialNo = jobInfoNode.SelectSingleNode("serialNo")?.InnerText.Trim() ?? "";
                    // The stored pile length is in thousandths of the value kept in memory:
                    // "12500" becomes 12.5. Whatever CPSTGlobal.ToSingle returns for a missing or
                    // unparsable element is divided the same way.
                    jobInfo.PileLen = TorleRo.CPSTGlobal.ToSingle(jobInfoNode.SelectSingleNode("pileLen")?.InnerText.Trim()) / 1000f;
                    // Numeric fields all pass their trimmed text, or null when the element is
                    // missing, to CPSTGlobal.ToSingle or ToInt32, so the handling of bad or
                    // missing numbers is whatever those helpers do.
                    jobInfo.PileD = TorleRo.CPSTGlobal.ToSingle(jobInfoNode.SelectSingleNode("pileD")?.InnerText.Trim());
                    jobInfo.PileD2 = TorleRo.CPSTGlobal.ToSingle(jobInfoNode.SelectSingleNode("pileD2")?.InnerText.Trim());
                    jobInfo.DeviceNo = jobInfoNode.SelectSingleNode("deviceNo")?.InnerText.Trim() ?? "";
                    // Flags are true only for the exact text "1" after trimming; "true", "01", an
                    // empty element or a missing element all give false.
                    jobInfo.EnableUpload = (jobInfoNode.SelectSingleNode("enableUpload")?.InnerText.Trim() == "1");
                    jobInfo.BasicInfoId = jobInfoNode.SelectSingleNode("basicinfoId")?.InnerText.Trim() ?? "";
                    // Dates go through CPSTGlobal.ParseTime with the same null-for-missing input
                    // as the numeric fields.
                    jobInfo.TestTime = TorleRo.CPSTGlobal.ParseTime(jobInfoNode.SelectSingleNode("testTime")?.InnerText.Trim());
                    jobInfo.PlatformType = TorleRo.CPSTGlobal.ToInt32(jobInfoNode.SelectSingleNode("platformType")?.InnerText.Trim());
                    jobInfo.Longitude = jobInfoNode.SelectSingleNode("longitude")?.InnerText.Trim() ?? "";
                    jobInfo.Latitude = jobInfoNode.SelectSingleNode("latitude")?.InnerText.Trim() ?? "";
                    jobInfo.heightDiffer = TorleRo.CPSTGlobal.ToSingle(jobInfoNode.SelectSingleNode("heightDiffer")?.InnerText.Trim());
                    jobInfo.Company = jobInfoNode.SelectSingleNode("company")?.InnerText.Trim() ?? "";
                    jobInfo.Person = jobInfoNode.SelectSingleNode("person")?.InnerText.Trim() ?? "";
                    jobInfo.PrjAddress = jobInfoNode.SelectSingleNode("prjAddress")?.InnerText.Trim() ?? "";
                    jobInfo.Projector = jobInfoNode.SelectSingleNode("projector")?.InnerText.Trim() ?? "";
                    jobInfo.Construction = jobInfoNode.SelectSingleNode("construction")?.InnerText.Trim() ?? "";
                    jobInfo.Builder = jobInfoNode.SelectSingleNode("builder")?.InnerText.Trim() ?? "";
                    jobInfo.Attorney = jobInfoNode.SelectSingleNode("attorney")?.InnerText.Trim() ?? "";
                    jobInfo.Supervisor = jobInfoNode.SelectSingleNode("supervisor")?.InnerText.Trim() ?? "";
                    jobInfo.Certificate = jobInfoNode.SelectSingleNode("certificate")?.InnerText.Trim() ?? "";
                    jobInfo.Contract = jobInfoNode.SelectSingleNode("contract")?.InnerText.Trim() ?? "";
                    jobInfo.BuildingDate = TorleRo.CPSTGlobal.ParseTime(jobInfoNode.SelectSingleNode("buildingDate")?.InnerText.Trim());
                    jobInfo.PileShape = TorleRo.CPSTGlobal.ToInt32(jobInfoNode.SelectSingleNode("pileShape")?.InnerText.Trim());
                    // Pile shape codes above 6 fall back to 0, for example 7 becomes 0 while 6
                    // stays 6; the check has no lower bound, so a negative code is kept as read.
                    jobInfo.PileShape = (jobInfo.PileShape <= 6) ? jobInfo.PileShape : 0;
                    jobInfo.DesignStrength = TorleRo.CPSTGlobal.ToInt32(jobInfoNode.SelectSingleNode("designStrength")?.InnerText.Trim());
                    jobInfo.TopElevation = TorleRo.CPSTGlobal.ToSingle(jobInfoNode.SelectSingleNode("topElevation")?.InnerText.Trim());
                    jobInfo.BottomElevation = TorleRo.CPSTGlobal.ToSingle(jobInfoNode.SelectSingleNode("bottomElevation")?.InnerText.Trim());
                    jobInfo.Integrity = TorleRo.CPSTGlobal.ToInt32(jobInfoNode.SelectSingleNode("integrity")?.InnerText.Trim());
                    jobInfo.PileType = TorleRo.CPSTGlobal.ToInt32(jobInfoNode.SelectSingleNode("pileType")?.InnerText.Trim());
                    jobInfo.DirectionName = TorleRo.CPSTGlobal.ToInt32(jobInfoNode.SelectSingleNode("directionName")?.InnerText.Trim());
                    //工程采样信息
                    TorleRo.CPstSampleInfo sample = pst.PstCfg.PrjCfg.SampleInfo;
                    // sampleInfo is required inside prjCfg; without it the next line throws and
                    // the read stops.
                    XmlNode sampleInfoNode = prjNode.SelectSingleNode("sampleInfo");
                    sample.PipeCnt = TorleRo.CPSTGlobal.ToInt32(sampleInfoNode.SelectSingleNode("pipeCnt")?.InnerText.Trim());
                    sample.Angle = TorleRo.CPSTGlobal.ToInt32(sampleInfoNode.SelectSingleNode("angle")?.InnerText.Trim());
                    sample.Standard = TorleRo.CPSTGlobal.ToInt32(sampleInfoNode.SelectSingleNode("standard")?.InnerText.Trim());
                    sample.PsdUnit = TorleRo.CPSTGlobal.ToInt32(sampleInfoNode.SelectSingleNode("psdunit")?.InnerText.Trim());
                    sample.Gap = TorleRo.CPSTGlobal.ToSingle(sampleInfoNode.SelectSingleNode("gap")?.InnerText.Trim());
                    sample.TestMethod = TorleRo.CPSTGlobal.ToInt32(sampleInfoNode.SelectSingleNode("testMethod")?.InnerText.Trim());
                    sample.HighPass = TorleRo.CPSTGlobal.ToSingle(sampleInfoNode.SelectSingleNode("highPass")?.InnerText.Trim());
                    sample.LowPass = TorleRo.CPSTGlobal.ToSingle(sampleInfoNode.SelectSingleNode("lowPass")?.InnerText.Trim());
                    sample.DigitalFilter = (sampleInfoNode.SelectSingleNode("digitalFilter")?.InnerText.Trim() == "1");
                    sample.SampleInterval = TorleRo.CPSTGlobal.ToSingle(sampleInfoNode.SelectSingleNode("sampleInterval")?.InnerText.Trim());
                    sample.SampleLength = TorleRo.CPSTGlobal.ToInt32(sampleInfoNode.SelectSingleNode("sampleLength")?.InnerText.Trim());
                    sample.PulseWidth = TorleRo.CPSTGlobal.ToSingle(sampleInfoNode.SelectSingleNode("pulseWidth")?.InnerText.Trim());
                    sample.PluseVoltage = TorleRo.CPSTGlobal.ToInt32(sampleInfoNode.SelectSingleNode("pluseVoltage")?.InnerText.Trim());
                    sample.SetRelayAfterTime = TorleRo.CPSTGlobal.ToInt32(sampleInfoNode.SelectSingleNode("setRelayAfterTime")?.InnerText.Trim());
                    sample.SetRelayPreTime = TorleRo.CPSTGlobal.ToInt32(sampleInfoNode.SelectSingleNode("setRelayPreTime")?.InnerText.Trim());
                    sample.TestItem = TorleRo.CPSTGlobal.ToInt32(sampleInfoNode.SelectSingleNode("testItem")?.InnerText.Trim());
                    sample.JudgeType = TorleRo.CPSTGlobal.ToInt32(sampleInfoNode.SelectSingleNode("judgeType")?.InnerText.Trim());
                    sample.EncoderConnectType = TorleRo.CPSTGlobal.ToInt32(sampleInfoNode.SelectSingleNode("encoderConnectType")?.InnerText.Trim());
                    sample.WaveShowReverse = (sampleInfoNode.SelectSingleNode("waveShowReverse")?.InnerText.Trim() == "1");

                    //工程通道配置信息
                    XmlNode chInfosNode = prjNode.SelectSingleNode("chInfos");
                    // Every chInfo element becomes a new channel appended in document order,
                    // disabled ones included; enable is only stored, not used as a filter, unlike
                    // the section settings below.
                    XmlNodeList chInfoNodeList = chInfosNode.SelectNodes("chInfo");
                    foreach (XmlNode chInfoNode in chInfoNodeList)
                    {
                        TorleRo.CPstChnnelInfo chInfo = new TorleRo.CPstChnnelInfo();
                        chInfo.Enable = (chInfoNode.SelectSingleNode("enable")?.InnerText.Trim() == "1");
                        chInfo.PipeIdx = TorleRo.CPSTGlobal.ToInt32(chInfoNode.SelectSingleNode("pipeIdx")?.InnerText.Trim());
                        chInfo.PipeName = chInfoNode.SelectSingleNode("pipeName")?.InnerText.Trim() ?? "";
                        chInfo.StartDepth = TorleRo.CPSTGlobal.ToSingle(chInfoNode.SelectSingleNode("startDepth")?.InnerText.Trim());
                        chInfo.PlugDepth = TorleRo.CPSTGlobal.ToSingle(chInfoNode.SelectSingleNode("plugDepth")?.InnerText.Trim());
                        // The element is looked up under the name chLanuchState, so a writer must
                        // use exactly that spelling for the value to be read.
                        chInfo.ChLaunchStatus = TorleRo.CPSTGlobal.ToInt32(chInfoNode.SelectSingleNode("chLanuchState")?.InnerText.Trim());

                        // 添加通道配置
                        pst.PstCfg.PrjCfg.ChInfoList.Add(chInfo);
                    }

                    //工程段配置信息
                    XmlNode sectInfosNode = prjNode.SelectSingleNode("sectInfos");
                    // Section settings go to a local list rather than into pst directly, because
                    // they are attached to section data only after all sect elements have been
                    // read.
                    XmlNodeList sectInfoNodeList = sectInfosNode.SelectNodes("sectInfo");
                    // 段参数配置列表
                    List<TorleRo.CPstSectInfo> sectInfoList = new List<TorleRo.CPstSectInfo>();
                    foreach (XmlNode sectInfoNode in sectInfoNodeList)
                    {
                        // Only enabled settings are kept; a disabled sectInfo is dropped
                        // completely, so positions in sectInfoList count enabled entries only.
                        // With sectInfo elements enabled, disabled, enabled, the list holds the
                        // first and third, at indexes 0 and 1.
                        bool enable = (sectInfoNode.SelectSingleNode("enable")?.InnerText.Trim() == "1");
                        if (enable == true)
                        {
                            TorleRo.CPstSectInfo sectinfoItem = new TorleRo.CPstSectInfo();
                            // Always true here, since only enabled entries reach this point.
                            sectinfoItem.Enable = enable;
                            sectinfoItem.SectNo = TorleRo.CPSTGlobal.ToInt32(sectInfoNode.SelectSingleNode("sectNo")?.InnerText.Trim());
                            sectinfoItem.PipeSpacing = TorleRo.CPSTGlobal.ToSingle(sectInfoNode.SelectSingleNode("pipeSpacing")?.InnerText.Trim());
                            sectinfoItem.Delay = TorleRo.CPSTGlobal.ToSingle(sectInfoNode.SelectSingleNode("delay")?.InnerText.Trim());
                            sectinfoItem.Gain = TorleRo.CPSTGlobal.ToInt32(sectInfoNode.SelectSingleNode("gain")?.InnerText.Trim());
                            sectinfoItem.SysDelay = TorleRo.CPSTGlobal.ToSingle(sectInfoNode.SelectSingleNode("sysDelay")?.InnerText.Trim());
                            sectinfoItem.SampleLength = TorleRo.CPSTGlobal.ToInt32(sectInfoNode.SelectSingleNode("sampleLength")?.InnerText.Trim());
                            sectinfoItem.SourNO = TorleRo.CPSTGlobal.ToInt32(sectInfoNode.SelectSingleNode("sourNO")?.InnerText.Trim());
                            sectinfoItem.DestNO = TorleRo.CPSTGlobal.ToInt32(sectInfoNode.SelectSingleNode("destNO")?.InnerText.Trim());
                            // Start depths are stored in thousandths like the pile length: "2500"
                            // becomes 2.5; these two go through ToSingle, so a text such as
                            // "2500.5" also parses.
                            sectinfoItem.SourStartDepth = TorleRo.CPSTGlobal.ToSingle(sectInfoNode.SelectSingleNode("sourStartDepth")?.InnerText.Trim()) / 1000.0f;
                            sectinfoItem.DestStartDepth = TorleRo.CPSTGlobal.ToSingle(sectInfoNode.SelectSingleNode("destStartDepth")?.InnerText.Trim()) / 1000.0f;
                            sectinfoItem.SectName = sectInfoNode.SelectSingleNode("sectName")?.InnerText.Trim() ?? "";
                            sectinfoItem.JudgeType = TorleRo.CPSTGlobal.ToInt32(sectInfoNode.SelectSingleNode("judgeType")?.InnerText.Trim());
                            sectinfoItem.JudgeLiminalVal = TorleRo.CPSTGlobal.ToSingle(sectInfoNode.SelectSingleNode("judgeLiminalVal")?.InnerText.Trim());
                            // The order of this list is the order of enabled sectInfo elements,
                            // and that order decides which section data each one is joined to.
                            sectInfoList.Add(sectinfoItem);
                        }
                    }

                    //工程系统修正参数
                    XmlNode sysAmendNode = prjNode.SelectSingleNode("sysAmend");
                    // The correction values are written into the object already held by PrjCfg; no
                    // new object is created.
                    TorleRo.CPstSysAmend sysAmend = pst.PstCfg.PrjCfg.SysAmend;
                    sysAmend.PipeOutD = TorleRo.CPSTGlobal.ToSingle(sysAmendNode.SelectSingleNode("pipeOutD")?.InnerText.Trim());
                    sysAmend.PipeInD = TorleRo.CPSTGlobal.ToSingle(sysAmendNode.SelectSingleNode("pipeInD")?.InnerText.Trim());
                    sysAmend.ProbeOutD = TorleRo.CPSTGlobal.ToSingle(sysAmendNode.SelectSingleNode("probeOutD")?.InnerText.Trim());
                    sysAmend.WaterV = TorleRo.CPSTGlobal.ToSingle(sysAmendNode.SelectSingleNode("waterV")?.InnerText.Trim());
                    sysAmend.PipeV = TorleRo.CPSTGlobal.ToSingle(sysAmendNode.SelectSingleNode("pipeV")?.InnerText.Trim());
                    sysAmend.AmendTime = TorleRo.CPSTGlobal.ToSingle(sysAmendNode.SelectSingleNode("amendTime")?.InnerText.Trim());

                    //工程轮线轮配置信息
                    XmlNode pulleyInfoNode = prjNode.SelectSingleNode("pulleyInfo");
                    // Pulley settings are filled in place in the same way; pulleyInfo is required
                    // and a missing element throws on the next line.
                    TorleRo.CPstPulleyInfo pullInfo = pst.PstCfg.PrjCfg.PullInfo;
                    pullInfo.PulleyD = TorleRo.CPSTGlobal.ToSingle(pulleyInfoNode.SelectSingleNode("pulleyD")?.InnerText.Trim());
                    pullInfo.LineD = TorleRo.CPSTGlobal.ToSingle(pulleyInfoNode.SelectSingleNode("lineD")?.InnerText.Trim());
                    pullInfo.Perimeter = TorleRo.CPSTGlobal.ToSingle(pulleyInfoNode.SelectSingleNode("perimeter")?.InnerText.Trim());

                    //------------------工程段数据信息---------------------
                    XmlNodeList sectList = sectsNode.SelectNodes("sect");
                    // Every sect element is visited in document order, and each one that is kept
                    // adds exactly one CPstSectData to pst.SectData.
                    foreach (XmlNode sectNode in sectList)
                    {
                        // An element with no child nodes at all, such as <sect/>, is skipped and
                        // adds nothing, which moves every later section one place down relative to
                        // the settings list.
                        if (sectNode.ChildNodes.Count <= 0)
                        {
                            continue;
                        }
                        // Each kept section gets its own new data object, and its defects,
                        // criteria and points are read in that order.
                        TorleRo.CPstSectData sectData = new TorleRo.CPstSectData();
                        //段的缺陷信息
                        XmlNode defectListNode = sectNode.SelectSingleNode("defects");
                        // A non-empty sect must contain defects, standardJudge and ps elements; a
                        // missing one makes the following SelectNodes or SelectSingleNode throw.
                        XmlNodeList defectNodeList = defectListNode.SelectNodes("defect");
                        List<TorleRo.CPstDefect> defectList = new List<TorleRo.CPstDefect>();
                        foreach (XmlNode defectNode in defectNodeList)
                        {
                            // The constructor argument is superseded in practice because every
                            // field read below is overwritten from the XML.
                            TorleRo.CPstDefect defect = new TorleRo.CPstDefect(0f);
                            // The integer is cast straight to the enum with no range check, so any
                            // number, for example 99, is stored even if no named member has that
                            // value.
                            defect.Type = (TorleRo.EDefectType)TorleRo.CPSTGlobal.ToInt32(defectNode.SelectSingleNode("type")?.InnerText.Trim());
                            defect.Grade = (TorleRo.EDefectGrade)TorleRo.CPSTGlobal.ToInt32(defectNode.SelectSingleNode("grade")?.InnerText.Trim());
                            defect.StartDepth = TorleRo.CPSTGlobal.ToSingle(defectNode.SelectSingleNode("startDepth")?.InnerText.Trim());
                            defect.EndDepth = TorleRo.CPSTGlobal.ToSingle(defectNode.SelectSingleNode("endDepth")?.InnerText.Trim());
                            defect.Desc = defectNode.SelectSingleNode("desc")?.InnerText.Trim() ?? "";
                            defectList.Add(defect);
                        }
                        // The section's defect list is replaced by the freshly built one rather
                        // than extended.
                        sectData.DefectList = defectList;

                        //段的判据信息
                        XmlNode standJudgeNode = sectNode.SelectSingleNode("standardJudge");
                        // The criteria object that belongs to the new section data is filled in
                        // place.
                        TorleRo.CPstStandardJudge standJudge = sectData.StandardJudge;
                        standJudge.IsManualVC = standJudgeNode.SelectSingleNode("isManualVC")?.InnerText.Trim() == "1";
                        standJudge.StandradVC = TorleRo.CPSTGlobal.ToSingle(standJudgeNode.SelectSingleNode("standradVC")?.InnerText.Trim());
                        standJudge.ManualVC = TorleRo.CPSTGlobal.ToSingle(standJudgeNode.SelectSingleNode("manualVC")?.InnerText.Trim());
                        standJudge.IsManualAC = standJudgeNode.SelectSingleNode("isManualAC")?.InnerText.Trim() == "1";
                        standJudge.StandradAC = TorleRo.CPSTGlobal.ToSingle(standJudgeNode.SelectSingleNode("standradAC")?.InnerText.Trim());
                        standJudge.ManualAC = TorleRo.CPSTGlobal.ToSingle(standJudgeNode.SelectSingleNode("manualAC")?.InnerText.Trim());
                        standJudge.IsManualPSD = standJudgeNode.SelectSingleNode("isManualPSD")?.InnerText.Trim() == "1";
                        standJudge.StandradPSD = TorleRo.CPSTGlobal.ToSingle(standJudgeNode.SelectSingleNode("standradPSD")?.InnerText.Trim());
                        standJudge.ManualPSD = TorleRo.CPSTGlobal.ToSingle(standJudgeNode.SelectSingleNode("manualPSD")?.InnerText.Trim());
                        standJudge.IsManualHF = standJudgeNode.SelectSingleNode("isManualHF")?.InnerText.Trim() == "1";
                        standJudge.StandradHF = TorleRo.CPSTGlobal.ToSingle(standJudgeNode.SelectSingleNode("standradHF")?.InnerText.Trim());
                        standJudge.ManualHF = TorleRo.CPSTGlobal.ToSingle(standJudgeNode.SelectSingleNode("manualHF")?.InnerText.Trim());
                        // Manual/standard pairs follow one rule: each Is... flag is true only for
                        // "1", and both the standard and the manual value are read regardless of
                        // the flag.
                        standJudge.IsJoinCal = standJudgeNode.SelectSingleNode("isJoinCal")?.InnerText.Trim() == "1";
                        standJudge.SingleSectStandradVc = TorleRo.CPSTGlobal.ToSingle(standJudgeNode.SelectSingleNode("singleSectStandradVc")?.InnerText.Trim());
                        standJudge.SingleSectManualVc = TorleRo.CPSTGlobal.ToSingle(standJudgeNode.SelectSingleNode("singleSectManualVc")?.InnerText.Trim());
                        standJudge.ListWaveAmpFactor = TorleRo.CPSTGlobal.ToInt32(standJudgeNode.SelectSingleNode("listWaveAmpFactor")?.InnerText.Trim());

                        //段的测点信息
                        XmlNode pointsNode = sectNode.SelectSingleNode("ps");
                        // Each p element is one measuring point whose whole text is a
                        // semicolon-separated record.
                        XmlNodeList pointNodeList = pointsNode.SelectNodes("p");
                        foreach (XmlNode pointNode in pointNodeList)
                        {
                            TorleRo.CPstPointData pointData = new TorleRo.CPstPointData();
                            string pointText = pointNode.InnerText.Trim();
                            // The record needs at least 11 fields, indexes 0 to 10; with fewer,
                            // the indexing below throws IndexOutOfRangeException, which is logged
                            // and rethrown, and any fields past index 10 are ignored.
                            string[] pointInfo = pointText.Split(new char[] { ';' });
                            // Field 0 is a flag: only "1" marks the point as effective.
                            pointData.Effectived = (pointInfo[0].Trim() == "1");
                            pointData.Index = TorleRo.CPSTGlobal.ToInt32(pointInfo[1].Trim());
                            // Fields 2 and 3 are integer depths in thousandths: "2500" becomes
                            // 2.5. They use ToInt32, unlike the section start depths, so the text
                            // must be a whole number to be read as intended.
                            pointData.SourDepth = TorleRo.CPSTGlobal.ToInt32(pointInfo[2].Trim()) / 1000.0f;
                            pointData.DestDepth = TorleRo.CPSTGlobal.ToInt32(pointInfo[3].Trim()) / 1000.0f;
                            // Field 4 is kept as an integer without scaling, while field 5 is read
                            // as a float.
                            pointData.PipeSpacing = TorleRo.CPSTGlobal.ToInt32(pointInfo[4].Trim());
                            pointData.SampleInterval = TorleRo.CPSTGlobal.ToSingle(pointInfo[5].Trim());
                            pointData.FirstTimeIndex = TorleRo.CPSTGlobal.ToInt32(pointInfo[6].Trim());
                            pointData.FirstAmpIndex = TorleRo.CPSTGlobal.ToInt32(pointInfo[7].Trim());
                            pointData.Gain = TorleRo.CPSTGlobal.ToInt32(pointInfo[8].Trim());
                            pointData.Delay = TorleRo.CPSTGlobal.ToSingle(pointInfo[9].Trim());

                            // Field 10 carries the wave: Base64 text decoded to bytes and then
                            // decompressed by ZlibHelp.UnCompress. Invalid Base64 makes
                            // Convert.FromBase64String throw a FormatException, which is logged
                            // and rethrown.
                            byte[] arrByte = Convert.FromBase64String(pointInfo[10].Trim());
                            byte[] deData = TorleRo.ZlibHelp.UnCompress(arrByte);
                            // The decompressed bytes are taken two at a time, one sample per pair,
                            // so 2000 bytes give 1000 samples. An odd byte count makes the last
                            // ToInt16 call throw because only one byte is left.
                            for (int i = 0; i < deData.Length; i += 2)
                            {
                                // BitConverter reads each pair in the machine's byte order, and a
                                // short (-32768 to 32767) always fits exactly in a float.
                                float cur = BitConverter.ToInt16(deData, i);
                                if (float.IsNaN(cur)) cur = 0;
                                // Samples are clamped to the symmetric range from -MaxPointVal to
                                // MaxPointVal: with a limit of M below 32767, a raw 32767 is
                                // stored as M and -32768 as -M, while values inside the range pass
                                // unchanged.
                                if (cur > TorleRo.PSTConstant.MaxPointVal)
                                {
                                    cur = TorleRo.PSTConstant.MaxPointVal;
                                }
                                else if (cur < TorleRo.PSTConstant.MaxPointVal * (-1f))
                                {
                                    cur = TorleRo.PSTConstant.MaxPointVal * (-1f);
                                }
                                // The same clamped value goes into Data and BackupData; floats are
                                // copied by value, so later edits to one list do not change the
                                // other.
                                pointData.Data.Add(cur);
                                pointData.BackupData.Add(cur);
                            }
                            // Points keep their document order within the section.
                            sectData.Points.Add(pointData);
                        }
                        // Sections are appended after any that pst already held.
                        pst.SectData.Add(sectData);
                    }

                    // Settings are joined to sections by index alone, not by SectNo: SectData[i]
                    // gets the i-th enabled setting. With 3 enabled settings and 2 kept sections,
                    // the third setting is left unused; with 2 settings and 3 sections, index 2
                    // throws ArgumentOutOfRangeException, which is logged and rethrown.
                    for (int i = 0; i < pst.SectData.Count; i++)
                    {
                        pst.SectData[i].SectInfo = sectInfoList[i];
                    }

                    //读取backInfo信息
                    if (bakNode != null)
                    {
                        // The backup block mirrors the main layout: inside it, fileInfo, prjCfg
                        // and sects are required just as they are at the root.
                        XmlNode fileBakNode = bakNode.SelectSingleNode("fileInfo");
                        XmlNode prjBakNode = bakNode.SelectSingleNode("prjCfg");
                        XmlNode sectsBakNode = bakNode.SelectSingleNode("sects");

                        // 文件信息
                        TorleRo.CPstFileInfo bakFileInfo = pst.bakPstCfg.FileInfo;
                        // Backup file info goes into pst.bakPstCfg, never into pst.PstCfg, so the
                        // main and backup settings stay apart.
                        bakFileInfo.FileType = fileBakNode.SelectSingleNode("fileType")?.InnerText.Trim() ?? "";
                        bakFileInfo.FileVer = fileBakNode.SelectSingleNode("fileVer")?.InnerText.Trim() ?? "";
                        bakFileInfo.SoftName = fileBakNode.SelectSingleNode("softName")?.InnerText.Trim() ?? "";
                        bakFileInfo.SoftVersion = fileBakNode.SelectSingleNode("softVersion")?.InnerText.Trim() ?? "";
                        bakFileInfo.FpgaVersion = fileBakNode.SelectSingleNode("fpgaVersion")?.InnerText.Trim() ?? "";

                        //工程备份属性信息
                        TorleRo.CPstJobInfo bakJobInfo = pst.bakPstCfg.PrjCfg.JobInfo;
                        XmlNode jobInfoBakNode = prjBakNode.SelectSingleNode("jobInfo");
                        // Backup job info reads a shorter set of fields than the main block,
                        // ending at heightDiffer; the remaining job fields of bakPstCfg, such as
                        // company or design strength, keep whatever values they already had.
                        bakJobInfo.PrjName = jobInfoBakNode.SelectSingleNode("prjName")?.InnerText.Trim() ?? "";
                        bakJobInfo.PileNO = jobInfoBakNode.SelectSingleNode("pileNo")?.InnerText.Trim() ?? "";
                        bakJobInfo.SerialNo = jobInfoBakNode.SelectSingleNode("serialNo")?.InnerText.Trim() ?? "";
                        // Same thousandths scaling as the main pile length: "12500" becomes 12.5.
                        bakJobInfo.PileLen = TorleRo.CPSTGlobal.ToSingle(jobInfoBakNode.SelectSingleNode("pileLen")?.InnerText.Trim()) / 1000f;
                        bakJobInfo.PileD = TorleRo.CPSTGlobal.ToSingle(jobInfoBakNode.SelectSingleNode("pileD")?.InnerText.Trim());
                        bakJobInfo.PileD2 = TorleRo.CPSTGlobal.ToSingle(jobInfoBakNode.SelectSingleNode("pileD2")?.InnerText.Trim());
                        bakJobInfo.DeviceNo = jobInfoBakNode.SelectSingleNode("deviceNo")?.InnerText.Trim() ?? "";
                        bakJobInfo.EnableUpload = (jobInfoBakNode.SelectSingleNode("enableUpload")?.InnerText.Trim() == "1");
                        bakJobInfo.BasicInfoId = jobInfoBakNode.SelectSingleNode("basicinfoId")?.InnerText.Trim() ?? "";
                        bakJobInfo.TestTime = TorleRo.CPSTGlobal.ParseTime(jobInfoBakNode.SelectSingleNode("testTime")?.InnerText.Trim());
                        bakJobInfo.PileShape = TorleRo.CPSTGlobal.ToInt32(jobInfoBakNode.SelectSingleNode("pileShape")?.InnerText.Trim());
                        // Same upper limit as the main block: backup shape codes above 6 become 0.
                        bakJobInfo.PileShape = (bakJobInfo.PileShape <= 6) ? bakJobInfo.PileShape : 0;
                        bakJobInfo.PlatformType = TorleRo.CPSTGlobal.ToInt32(jobInfoBakNode.SelectSingleNode("platformType")?.InnerText.Trim());
                        bakJobInfo.Longitude = jobInfoBakNode.SelectSingleNode("longitude")?.InnerText.Trim() ?? "";
                        bakJobInfo.Latitude = jobInfoBakNode.SelectSingleNode("latitude")?.InnerText.Trim() ?? "";
                        bakJobInfo.heightDiffer = TorleRo.CPSTGlobal.ToSingle(jobInfoBakNode.SelectSingleNode("heightDiffer")?.InnerText.Trim());

                        //备份工程采样信息
                        XmlNode sampleInfoBakNode = prjBakNode.SelectSingleNode("sampleInfo");
                        // Backup sampling settings are read with the same field names and parsing
                        // rules as the main ones.
                        TorleRo.CPstSampleInfo bakSample = pst.bakPstCfg.PrjCfg.SampleInfo;
                        bakSample.PipeCnt = TorleRo.CPSTGlobal.ToInt32(sampleInfoBakNode.SelectSingleNode("pipeCnt")?.InnerText.Trim());
                        bakSample.Angle = TorleRo.CPSTGlobal.ToInt32(sampleInfoBakNode.SelectSingleNode("angle")?.InnerText.Trim());
                        bakSample.Standard = TorleRo.CPSTGlobal.ToInt32(sampleInfoBakNode.SelectSingleNode("standard")?.InnerText.Trim());
                        bakSample.PsdUnit = TorleRo.CPSTGlobal.ToInt32(sampleInfoBakNode.SelectSingleNode("psdunit")?.InnerText.Trim());
                        bakSample.Gap = TorleRo.CPSTGlobal.ToSingle(sampleInfoBakNode.SelectSingleNode("gap")?.InnerText.Trim());
                        bakSample.TestMethod = TorleRo.CPSTGlobal.ToInt32(sampleInfoBakNode.SelectSingleNode("testMethod")?.InnerText.Trim());
                        bakSample.HighPass = TorleRo.CPSTGlobal.ToSingle(sampleInfoBakNode.SelectSingleNode("highPass")?.InnerText.Trim());
                        bakSample.LowPass = TorleRo.CPSTGlobal.ToSingle(sampleInfoBakNode.SelectSingleNode("lowPass")?.InnerText.Trim());
                        bakSample.DigitalFilter = (sampleInfoBakNode.SelectSingleNode("digitalFilter")?.InnerText.Trim() == "1");
                        bakSample.SampleInterval = TorleRo.CPSTGlobal.ToSingle(sampleInfoBakNode.SelectSingleNode("sampleInterval")?.InnerText.Trim());
                        bakSample.SampleLength = TorleRo.CPSTGlobal.ToInt32(sampleInfoBakNode.SelectSingleNode("sampleLength")?.InnerText.Trim());
                        bakSample.PulseWidth = TorleRo.CPSTGlobal.ToSingle(sampleInfoBakNode.SelectSingleNode("pulseWidth")?.InnerText.Trim());
                        bakSample.PluseVoltage = TorleRo.CPSTGlobal.ToInt32(sampleInfoBakNode.SelectSingleNode("pluseVoltage")?.InnerText.Trim());
                        bakSample.SetRelayAfterTime = TorleRo.CPSTGlobal.ToInt32(sampleInfoBakNode.SelectSingleNode("setRelayAfterTime")?.InnerText.Trim());
                        bakSample.SetRelayPreTime = TorleRo.CPSTGlobal.ToInt32(sampleInfoBakNode.SelectSingleNode("setRelayPreTime")?.InnerText.Trim());
                        bakSample.TestItem = TorleRo.CPSTGlobal.ToInt32(sampleInfoBakNode.SelectSingleNode("testItem")?.InnerText.Trim());
                        bakSample.JudgeType = TorleRo.CPSTGlobal.ToInt32(sampleInfoBakNode.SelectSingleNode("judgeType")?.InnerText.Trim());
                        bakSample.EncoderConnectType = TorleRo.CPSTGlobal.ToInt32(sampleInfoBakNode.SelectSingleNode("encoderConnectType")?.InnerText.Trim());
                        bakSample.WaveShowReverse = (sampleInfoBakNode.SelectSingleNode("waveShowReverse")?.InnerText.Trim() == "1");

                        //备份工程通道配置信息
                        XmlNode chInfosBakNode = prjBakNode.SelectSingleNode("chInfos");
                        // As in the main block, every backup channel is appended to bakPstCfg's
                        // channel list, enabled or not.
                        XmlNodeList chInfoBakNodeList = chInfosBakNode.SelectNodes("chInfo");
                        foreach (XmlNode chInfoNode in chInfoBakNodeList)
                        {
                            TorleRo.CPstChnnelInfo chBakInfo = new TorleRo.CPstChnnelInfo();
                            chBakInfo.Enable = (chInfoNode.SelectSingleNode("enable")?.InnerText.Trim() == "1");
                            chBakInfo.PipeIdx = TorleRo.CPSTGlobal.ToInt32(chInfoNode.SelectSingleNode("pipeIdx")?.InnerText.Trim());
                            chBakInfo.PipeName = chInfoNode.SelectSingleNode("pipeName")?.InnerText.Trim() ?? "";
                            chBakInfo.StartDepth = TorleRo.CPSTGlobal.ToSingle(chInfoNode.SelectSingleNode("startDepth")?.InnerText.Trim());
                            chBakInfo.PlugDepth = TorleRo.CPSTGlobal.ToSingle(chInfoNode.SelectSingleNode("plugDepth")?.InnerText.Trim());
                            // The backup reader uses the same chLanuchState element name.
                            chBakInfo.ChLaunchStatus = TorleRo.CPSTGlobal.ToInt32(chInfoNode.SelectSingleNode("chLanuchState")?.InnerText.Trim());

                            // 添加通道配置
                            pst.bakPstCfg.PrjCfg.ChInfoList.Add(chBakInfo);
                        }

                        //备份工程段配置信息
                        XmlNode sectInfosBakNode = prjBakNode.SelectSingleNode("sectInfos");
                        // Backup section settings are collected separately and joined to the
                        // backup sections by position after all of them have been read.
                        XmlNodeList sectInfoBakList = sectInfosBakNode.SelectNodes("sectInfo");
                        // 备份段参数配置列表
                        List<TorleRo.CPstSectInfo> bakSectInfoList = new List<TorleRo.CPstSectInfo>();
                        foreach (XmlNode sectInfoNode in sectInfoBakList)
                        {
                            // Disabled backup settings are dropped, so the positions in
                            // bakSectInfoList count enabled entries only.
                            bool enable = (sectInfoNode.SelectSingleNode("enable")?.InnerText.Trim() == "1");
                            if (enable == true)
                            {
                                TorleRo.CPstSectInfo sectBakinfoItem = new TorleRo.CPstSectInfo();
                                sectBakinfoItem.Enable = enable;
                                sectBakinfoItem.SectNo = TorleRo.CPSTGlobal.ToInt32(sectInfoNode.SelectSingleNode("sectNo")?.InnerText.Trim());
                                sectBakinfoItem.PipeSpacing = TorleRo.CPSTGlobal.ToSingle(sectInfoNode.SelectSingleNode("pipeSpacing")?.InnerText.Trim());
                                sectBakinfoItem.Delay = TorleRo.CPSTGlobal.ToSingle(sectInfoNode.SelectSingleNode("delay")?.InnerText.Trim());
                                sectBakinfoItem.Gain = TorleRo.CPSTGlobal.ToInt32(sectInfoNode.SelectSingleNode("gain")?.InnerText.Trim());
                                sectBakinfoItem.SysDelay = TorleRo.CPSTGlobal.ToSingle(sectInfoNode.SelectSingleNode("sysDelay")?.InnerText.Trim());
                                sectBakinfoItem.SampleLength = TorleRo.CPSTGlobal.ToInt32(sectInfoNode.SelectSingleNode("sampleLength")?.InnerText.Trim());
                                sectBakinfoItem.SourNO = TorleRo.CPSTGlobal.ToInt32(sectInfoNode.SelectSingleNode("sourNO")?.InnerText.Trim());
                                sectBakinfoItem.DestNO = TorleRo.CPSTGlobal.ToInt32(sectInfoNode.SelectSingleNode("destNO")?.InnerText.Trim());
                                // Backup start depths use the same thousandths scaling: "2500"
                                // becomes 2.5.
                                sectBakinfoItem.SourStartDepth = TorleRo.CPSTGlobal.ToSingle(sectInfoNode.SelectSingleNode("sourStartDepth")?.InnerText.Trim()) / 1000.0f;
                                sectBakinfoItem.DestStartDepth = TorleRo.CPSTGlobal.ToSingle(sectInfoNode.SelectSingleNode("destStartDepth")?.InnerText.Trim()) / 1000.0f;
                                sectBakinfoItem.SectName = sectInfoNode.SelectSingleNode("sectName")?.InnerText.Trim() ?? "";
                                sectBakinfoItem.JudgeType = TorleRo.CPSTGlobal.ToInt32(sectInfoNode.SelectSingleNode("judgeType")?.InnerText.Trim());
                                sectBakinfoItem.JudgeLiminalVal = TorleRo.CPSTGlobal.ToSingle(sectInfoNode.SelectSingleNode("judgeLiminalVal")?.InnerText.Trim());
                                bakSectInfoList.Add(sectBakinfoItem);
                            }
                        }

                        //工程系统修正参数
                        XmlNode sysAmendBakNode = prjBakNode.SelectSingleNode("sysAmend");
                        // Backup correction values fill the object already held by the backup
                        // settings.
                        TorleRo.CPstSysAmend sysBakAmend = pst.bakPstCfg.PrjCfg.SysAmend;
                        sysBakAmend.PipeOutD = TorleRo.CPSTGlobal.ToSingle(sysAmendBakNode.SelectSingleNode("pipeOutD")?.InnerText.Trim());
                        sysBakAmend.PipeInD = TorleRo.CPSTGlobal.ToSingle(sysAmendBakNode.SelectSingleNode("pipeInD")?.InnerText.Trim());
                        sysBakAmend.ProbeOutD = TorleRo.CPSTGlobal.ToSingle(sysAmendBakNode.SelectSingleNode("probeOutD")?.InnerText.Trim());
                        sysBakAmend.WaterV = TorleRo.CPSTGlobal.ToSingle(sysAmendBakNode.SelectSingleNode("waterV")?.InnerText.Trim());
                        sysBakAmend.PipeV = TorleRo.CPSTGlobal.ToSingle(sysAmendBakNode.SelectSingleNode("pipeV")?.InnerText.Trim());
                        sysBakAmend.AmendTime = TorleRo.CPSTGlobal.ToSingle(sysAmendBakNode.SelectSingleNode("amendTime")?.InnerText.Trim());

                        //工程轮线轮配置信息
                        XmlNode pulleyInfoBakNode = prjBakNode.SelectSingleNode("pulleyInfo");
                        // Backup pulley values are filled in place in the same way.
                        TorleRo.CPstPulleyInfo bakPullInfo = pst.bakPstCfg.PrjCfg.PullInfo;
                        bakPullInfo.PulleyD = TorleRo.CPSTGlobal.ToSingle(pulleyInfoBakNode.SelectSingleNode("pulleyD")?.InnerText.Trim());
                        bakPullInfo.LineD = TorleRo.CPSTGlobal.ToSingle(pulleyInfoBakNode.SelectSingleNode("lineD")?.InnerText.Trim());
                        bakPullInfo.Perimeter = TorleRo.CPSTGlobal.ToSingle(pulleyInfoBakNode.SelectSingleNode("perimeter")?.InnerText.Trim());

                        //------------------工程段数据信息---------------------
                        XmlNodeList sectBakList = sectsBakNode.SelectNodes("sect");
                        // Backup sections follow the main rules: empty sect elements are skipped
                        // and the defects, standardJudge and ps children are required.
                        foreach (XmlNode sectNode in sectBakList)
                        {
                            // A skipped backup section shifts the later backup pairing exactly as
                            // in the main block.
                            if (sectNode.ChildNodes.Count <= 0)
                            {
                                continue;
                            }
                            TorleRo.CPstSectData sectData = new TorleRo.CPstSectData();
                            //段的缺陷信息
                            XmlNode defectListNode = sectNode.SelectSingleNode("defects");
                            XmlNodeList defectNodeList = defectListNode.SelectNodes("defect");
                            List<TorleRo.CPstDefect> defectList = new List<TorleRo.CPstDefect>();
                            foreach (XmlNode defectNode in defectNodeList)
                            {
                                // Backup defects are built the same way, with enum codes cast
                                // unchecked.
                                TorleRo.CPstDefect defect = new TorleRo.CPstDefect(0f);
                                defect.Type = (TorleRo.EDefectType)TorleRo.CPSTGlobal.ToInt32(defectNode.SelectSingleNode("type")?.InnerText.Trim());
                                defect.Grade = (TorleRo.EDefectGrade)TorleRo.CPSTGlobal.ToInt32(defectNode.SelectSingleNode("grade")?.InnerText.Trim());
                                defect.StartDepth = TorleRo.CPSTGlobal.ToSingle(defectNode.SelectSingleNode("startDepth")?.InnerText.Trim());
                                defect.EndDepth = TorleRo.CPSTGlobal.ToSingle(defectNode.SelectSingleNode("endDepth")?.InnerText.Trim());
                                defect.Desc = defectNode.SelectSingleNode("desc")?.InnerText.Trim() ?? "";
                                defectList.Add(defect);
                            }
                            sectData.DefectList = defectList;

                            //段的判据信息
                            XmlNode standJudgeNode = sectNode.SelectSingleNode("standardJudge");
                            // Backup criteria fill the criteria object of the new backup section
                            // in place.
                            TorleRo.CPstStandardJudge standJudge = sectData.StandardJudge;
                            standJudge.IsManualVC = standJudgeNode.SelectSingleNode("isManualVC")?.InnerText.Trim() == "1";
                            standJudge.StandradVC = TorleRo.CPSTGlobal.ToSingle(standJudgeNode.SelectSingleNode("standradVC")?.InnerText.Trim());
                            standJudge.ManualVC = TorleRo.CPSTGlobal.ToSingle(standJudgeNode.SelectSingleNode("manualVC")?.InnerText.Trim());
                            standJudge.IsManualAC = standJudgeNode.SelectSingleNode("isManualAC")?.InnerText.Trim() == "1";
                            standJudge.StandradAC = TorleRo.CPSTGlobal.ToSingle(standJudgeNode.SelectSingleNode("standradAC")?.InnerText.Trim());
                            standJudge.ManualAC = TorleRo.CPSTGlobal.ToSingle(standJudgeNode.SelectSingleNode("manualAC")?.InnerText.Trim());
                            standJudge.IsManualPSD = standJudgeNode.SelectSingleNode("isManualPSD")?.InnerText.Trim() == "1";
                            standJudge.StandradPSD = TorleRo.CPSTGlobal.ToSingle(standJudgeNode.SelectSingleNode("standradPSD")?.InnerText.Trim());
                            standJudge.ManualPSD = TorleRo.CPSTGlobal.ToSingle(standJudgeNode.SelectSingleNode("manualPSD")?.InnerText.Trim());
                            standJudge.IsManualHF = standJudgeNode.SelectSingleNode("isManualHF")?.InnerText.Trim() == "1";
                            standJudge.StandradHF = TorleRo.CPSTGlobal.ToSingle(standJudgeNode.SelectSingleNode("standradHF")?.InnerText.Trim());
                            standJudge.ManualHF = TorleRo.CPSTGlobal.ToSingle(standJudgeNode.SelectSingleNode("manualHF")?.InnerText.Trim());
                            standJudge.IsJoinCal = standJudgeNode.SelectSingleNode("isJoinCal")?.InnerText.Trim() == "1";
                            standJudge.SingleSectStandradVc = TorleRo.CPSTGlobal.ToSingle(standJudgeNode.SelectSingleNode("singleSectStandradVc")?.InnerText.Trim());
                            standJudge.SingleSectManualVc = TorleRo.CPSTGlobal.ToSingle(standJudgeNode.SelectSingleNode("singleSectManualVc")?.InnerText.Trim());
                            standJudge.ListWaveAmpFactor = TorleRo.CPSTGlobal.ToInt32(standJudgeNode.SelectSingleNode("listWaveAmpFactor")?.InnerText.Trim());

                            //段的测点信息
                            XmlNode pointsNode = sectNode.SelectSingleNode("ps");
                            XmlNodeList pointNodeList = pointsNode.SelectNodes("p");
                            foreach (XmlNode pointNode in pointNodeList)
                            {
                                TorleRo.CPstPointData pointData = new TorleRo.CPstPointData();
                                string pointText = pointNode.InnerText.Trim();
                                // Backup point records must also have at least 11
                                // semicolon-separated fields.
                                string[] pointInfo = pointText.Split(new char[] { ';' });
                                pointData.Effectived = (pointInfo[0].Trim() == "1");
                                pointData.Index = TorleRo.CPSTGlobal.ToInt32(pointInfo[1].Trim());
                                // Backup depths use the same integer-thousandths rule as the main
                                // points.
                                pointData.SourDepth = TorleRo.CPSTGlobal.ToInt32(pointInfo[2].Trim()) / 1000.0f;
                                pointData.DestDepth = TorleRo.CPSTGlobal.ToInt32(pointInfo[3].Trim()) / 1000.0f;
                                pointData.PipeSpacing = TorleRo.CPSTGlobal.ToInt32(pointInfo[4].Trim());
                                pointData.SampleInterval = TorleRo.CPSTGlobal.ToSingle(pointInfo[5].Trim());
                                pointData.FirstTimeIndex = TorleRo.CPSTGlobal.ToInt32(pointInfo[6].Trim());
                                pointData.FirstAmpIndex = TorleRo.CPSTGlobal.ToInt32(pointInfo[7].Trim());
                                pointData.Gain = TorleRo.CPSTGlobal.ToInt32(pointInfo[8].Trim());
                                pointData.Delay = TorleRo.CPSTGlobal.ToSingle(pointInfo[9].Trim());

                                // Backup waves use the same Base64-then-zlib encoding, with one
                                // two-byte sample per pair.
                                byte[] arrByte = Convert.FromBase64String(pointInfo[10].Trim());
                                byte[] deData = TorleRo.ZlibHelp.UnCompress(arrByte);
                                for (int i = 0; i < deData.Length; i += 2)
                                {
                                    float cur = BitConverter.ToInt16(deData, i);
                                    if (float.IsNaN(cur)) cur = 0;
                                    // The same clamping to plus or minus MaxPointVal applies to
                                    // backup samples.
                                    if (cur > TorleRo.PSTConstant.MaxPointVal)
                                    {
                                        cur = TorleRo.PSTConstant.MaxPointVal;
                                    }
                                    else if (cur < TorleRo.PSTConstant.MaxPointVal * (-1f))
                                    {
                                        cur = TorleRo.PSTConstant.MaxPointVal * (-1f);
                                    }
                                    // Backup points also get identical Data and BackupData
                                    // sequences.
                                    pointData.Data.Add(cur);
                                    pointData.BackupData.Add(cur);
                                }
                                sectData.Points.Add(pointData);
                            }
                            // Backup sections are appended to pst.bakSectData and never to
                            // pst.SectData.
                            pst.bakSectData.Add(sectData);
                        }
                        // Backup pairing is by index as well, so the count of kept backup sections
                        // must not exceed the count of enabled backup settings, or the read
                        // throws.
                        for (int i = 0; i < pst.bakSectData.Count; i++)
                        {
                            pst.bakSectData[i].SectInfo = bakSectInfoList[i];
                        }
                    }

                }
                catch (Exception ex)
                {
                    // The exception is only printed to the console; throw without an argument then
                    // passes the same exception on with its original stack trace.
                    Console.WriteLine(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Saves back to pst.CurFileName; if that name is null, the EndsWith check in SaveAsFile
        /// throws a NullReferenceException.
        /// </summary>
        public void SaveFile(TorleRo.CPstFileData pst)
        {
            SaveAsFile(pst, pst.CurFileName);
        }

        /// <summary>
        /// Takes the target path separately from pst, so a save-as writes to the new path without
        /// any change to pst.CurFileName here.
        /// </summary>
        public void SaveAsFile(TorleRo.CPstFileData pst, string file)
        {
            // The format is chosen by the end of the path in any case: "x.PSS" and "x.pss" take
            // the PSS writer, any other ending takes the PST writer.
            if (file.EndsWith("PSS", StringComparison.OrdinalIgnoreCase))
            {
                // Only the last three characters are compared, ordinally and ignoring case, so
                // "run.Pss" and even a name without a dot such as "backupPSS" go to the PSS
                // writer.
                SaveNewPssFile(pst, file);
            }
            else
            {
                // Every other name, such as "run.pst" or a name with no extension, goes to the PST
                // writer.
                SaveNewPstFile(pst, file);
            }
        }
    }

}
