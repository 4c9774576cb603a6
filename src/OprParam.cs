/*
 * Writes test data as XML: OprParam builds each document from scratch with NewDoc and Add, which
 * nests one child element per name/value pair and turns each value into text through Text.
 * SaveNewPssFile writes the settings and sections twice, the current data first and the backup
 * under bakInfo. Each point goes in as one compact PointText record. SaveNewPstFile writes a
 * flatter XML layout plus a binary .PSD file beside it, and records in fileIndex where each
 * point's samples start. Both writers update CurFileName and CurFilePath only after the save has
 * succeeded. Wave reading is passed to a converter built on the Xml field.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;

namespace TorleRo
{
    /// <summary>
    /// A reader and writer of one test file.
    /// </summary>
    public interface IDataOpr
    {
        void ReadData(CPstFileData pst);
        void SaveFile(CPstFileData pst);
        void SaveAsFile(CPstFileData pst, string file);
    }

    /// <summary>
    /// Base of the readers: the loaded document, the binary wave reader and the PSS and PST
    /// writers, each the mirror of its reader (PssOpr, PstOpr).
    /// </summary>
    [Serializable]
    public class OprParam
    {
        /// <summary>
        /// Only ReadPstPointData uses this document; the writers build fresh documents and never
        /// touch it.
        /// </summary>
        public XmlDocument Xml;

        /// <summary>
        /// Reads len 4-byte float samples at byte offset seek of a .PSD/.PSR wave file into
        /// data.Data.
        /// </summary>
        public void ReadPstPointData(string file, ref CPstPointData data, int len, long seek)
        {
            // A new converter is built around the current Xml on every call, so one is constructed
            // per point read.
            new CvtPstDataCvtPst(Xml).ReadPstPointData(file, ref data, len, seek);
        }

        /// <summary>
        /// Writes the PSS layout: settings, sections with defects, criteria and points, and the
        /// backup copy under bakInfo.
        /// </summary>
        public void SaveNewPssFile(CPstFileData pst, string file)
        {
            XmlDocument doc = NewDoc();
            XmlElement root = Add(doc, "pss");
            // The current configuration and sections are written first; the same two helpers then
            // run under bakInfo with the backup fields, so the backup mirrors the main layout one
            // level deeper.
            AddPssCfg(root, pst.PstCfg, pst.SectData);
            AddPssSects(root, pst.SectData);
            XmlElement bak = Add(root, "bakInfo");
            AddPssCfg(bak, pst.bakPstCfg, pst.bakSectData);
            AddPssSects(bak, pst.bakSectData);
            // An exception from Save is thrown before CurFileName and CurFilePath change, so the
            // old names are kept.
            doc.Save(file);
            pst.CurFileName = file;
            // ChangeExtension with null drops the extension, so job\a.pss gives job\a, the base
            // path the wave suffix is added to.
            pst.CurFilePath = Path.ChangeExtension(file, null);
        }

        /// <summary>
        /// Writes the PST document and its .PSD wave file beside it (samples / 4 as 4-byte floats).
        /// </summary>
        public void SaveNewPstFile(CPstFileData pst, string file)
        {
            CPstPrjCfg cfg = pst.PstCfg.PrjCfg;
            CPstSampleInfo s = cfg.SampleInfo;
            CPstJobInfo j = cfg.JobInfo;
            XmlDocument doc = NewDoc();
            XmlElement root = Add(doc, "pst");
            AddFileInfo(root, pst.PstCfg.FileInfo);
            // Each name/value pair becomes a child element; some names here differ from the PSS
            // layout, such as move for Gap and tester for Person.
            XmlElement job = Add(root, "jobSetting", "standard", s.Standard, "move", s.Gap, "testMode", s.TestMethod,
                "highPass", s.HighPass, "lowPass", s.LowPass, "digitalFilter", s.DigitalFilter, "interval", s.SampleInterval,
                "sampleLength", s.SampleLength, "pulseWidth", s.PulseWidth, "pluseVoltage", s.PluseVoltage, "testItem", s.TestItem);
            Add(job, "jobInfo", "prjName", j.PrjName, "company", j.Company, "tester", j.Person, "devNo", j.DeviceNo, "testDate", j.TestTime);
            Add(job, "pileInfo", "pileNO", j.PileNO, "pileLen", j.PileLen, "pileD", j.PileD, "pileD2", j.PileD2, "buildingDate", j.BuildingDate);
            // ChannelNames holds every pipe name in ChInfoList order joined by ';', alongside one
            // chInfo element per channel.
            Add(job, "pipeInfo", "pipeCnt", s.PipeCnt, "angle", s.Angle, "ChannelNames", string.Join(";", cfg.ChInfoList.Select(c => c.PipeName)));
            foreach (CPstChnnelInfo c in cfg.ChInfoList)
            {
                Add(job, "chInfo", "enable", c.Enable, "pipeNo", c.PipeIdx, "startDepth", c.StartDepth, "chLaunchStatus", c.ChLaunchStatus);
            }
            // One sectInfo per section is written in SectData order inside jobSetting; the
            // sections' points come later under sect.
            foreach (CPstSectInfo si in pst.SectData.Select(d => d.SectInfo))
            {
                Add(job, "sectInfo", "enable", si.Enable, "pipeSpacing", si.PipeSpacing, "delay", si.Delay, "gain", si.Gain, "sysDelay", si.SysDelay);
            }
            XmlElement device = Add(root, "deviceInfo");
            AddAmendPulley(device, cfg);
            XmlElement sects = Add(root, "sect");
            // The wave file path is the document path without its extension plus
            // ConstantVal.SuffixPsd; File.Create overwrites any existing file, and using closes it
            // before the XML is saved.
            using (BinaryWriter wave = new BinaryWriter(File.Create(Path.ChangeExtension(file, null) + ConstantVal.SuffixPsd)))
            {
                foreach (CPstSectData sect in pst.SectData)
                {
                    CPstSectInfo si = sect.SectInfo;
                    XmlElement sd = Add(sects, "sectData", "enable", si.Enable, "sectNo", si.SectNo, "sectName", si.SectName, "sourNO", si.SourNO,
                        "destNO", si.DestNO, "sourStartDepth", si.SourStartDepth, "destStartDepth", si.DestStartDepth);
                    foreach (CPstPointData p in sect.Points)
                    {
                        // The file holds the level spacing; the reader adds the depth difference back.
                        double height = Math.Abs(p.DestDepth - p.SourDepth) * 1000f;
                        // With PipeSpacing 1000 and depths 2.0 and 2.6, height is 600 and line is
                        // sqrt(1000² − 600²) = 800; Math.Max gives 0 instead of NaN when height
                        // exceeds the spacing.
                        float line = (float)Math.Sqrt(Math.Max(0, p.PipeSpacing * p.PipeSpacing - height * height));
                        // fileIndex is the byte offset before this point's samples and sampleLen
                        // is their count, so each point can be found again in the .PSD file.
                        Add(sd, "points", "index", p.Index, "sourDepth", p.SourDepth, "destDepth", p.DestDepth, "pipeSpacing", line,
                            "interval", p.SampleInterval, "TimeIndex", p.FirstTimeIndex, "firstAmpVal", p.FirstAmpVal, "firstAmpIndex", p.FirstAmpIndex,
                            "gain", p.Gain, "delay", p.Delay, "fileIndex", wave.BaseStream.Position, "sampleLen", p.Data.Count);
                        foreach (float v in p.Data)
                        {
                            // Each sample is divided by 4 and written as a 4-byte float, so a
                            // sample of 100 is stored as 25.
                            wave.Write(v / 4f);
                        }
                    }
                }
            }
            // The XML is saved only after the using block has closed the wave file.
            doc.Save(file);
            pst.CurFileName = file;
            pst.CurFilePath = Path.ChangeExtension(file, null);
        }

        /// <summary>
        /// The 1.0/utf-8 declaration is the first child, so Save writes it at the top.
        /// </summary>
        internal static XmlDocument NewDoc()
        {
            XmlDocument doc = new XmlDocument();
            doc.AppendChild(doc.CreateXmlDeclaration("1.0", "utf-8", null));
            return doc;
        }

        /// <summary>
        /// Appends element name to parent, with one child element per (name, value) pair.
        /// </summary>
        internal static XmlElement Add(XmlNode parent, string name, params object[] pairs)
        {
            // OwnerDocument is null only for the document itself; the cast lets Add start from the
            // XmlDocument, as in Add(doc, "pss"), as well as from an element.
            XmlElement e = (parent.OwnerDocument ?? (XmlDocument)parent).CreateElement(name);
            parent.AppendChild(e);
            // Pairs are read two at a time and an odd trailing item is ignored; Add(job, "x", "a",
            // 1) gives <x><a>1</a></x>.
            for (int i = 0; i + 1 < pairs.Length; i += 2)
            {
                Add(e, (string)pairs[i]).InnerText = Text(pairs[i + 1]);
            }
            return e;
        }

        /// <summary>
        /// Flags as "1"/"0", floats so that they read back unchanged, dates as ConstantVal.TimeLong.
        /// </summary>
        internal static string Text(object v)
        {
            if (v is bool) return (bool)v ? "1" : "0";
            // Float uses the round-trip "R" format; double is not float, so a double value falls
            // through to Convert.ToString.
            if (v is float) return ((float)v).ToString("R");
            if (v is DateTime) return ((DateTime)v).ToString(ConstantVal.TimeLong);
            // Ints, strings, enums and doubles go through Convert.ToString, which returns an empty
            // string for null.
            return Convert.ToString(v);
        }

        static void AddFileInfo(XmlNode parent, CPstFileInfo f)
        {
            Add(parent, "fileInfo", "fileType", f.FileType, "fileVer", f.FileVer, "softName", f.SoftName,
                "softVersion", f.SoftVersion, "fpgaVersion", f.FpgaVersion);
        }

        /// <summary>
        /// Both layouts share these two blocks: the PST writer puts them under deviceInfo and the
        /// PSS writer inside prjCfg.
        /// </summary>
        static void AddAmendPulley(XmlNode parent, CPstPrjCfg cfg)
        {
            CPstSysAmend a = cfg.SysAmend;
            CPstPulleyInfo p = cfg.PullInfo;
            Add(parent, "sysAmend", "pipeOutD", a.PipeOutD, "pipeInD", a.PipeInD, "probeOutD", a.ProbeOutD, "waterV", a.WaterV,
                "pipeV", a.PipeV, "amendTime", a.AmendTime);
            Add(parent, "pulleyInfo", "pulleyD", p.PulleyD, "lineD", p.LineD, "perimeter", p.Perimeter);
        }

        /// <summary>
        /// The fileInfo and prjCfg blocks of the PSS and PST1S layouts; the section settings are
        /// those of sects.
        /// </summary>
        internal static void AddPssCfg(XmlNode parent, CPstCfg pstCfg, List<CPstSectData> sects)
        {
            CPstPrjCfg cfg = pstCfg.PrjCfg;
            CPstJobInfo j = cfg.JobInfo;
            CPstSampleInfo s = cfg.SampleInfo;
            AddFileInfo(parent, pstCfg.FileInfo);
            XmlElement prj = Add(parent, "prjCfg");
            // pileLen is written times 1000, so 12.5 becomes 12500, while the PST layout writes
            // PileLen unscaled.
            Add(prj, "jobInfo", "prjName", j.PrjName, "pileNo", j.PileNO, "serialNo", j.SerialNo, "pileLen", j.PileLen * 1000f,
                "pileD", j.PileD, "pileD2", j.PileD2, "deviceNo", j.DeviceNo, "enableUpload", j.EnableUpload, "basicinfoId", j.BasicInfoId,
                "testTime", j.TestTime, "platformType", j.PlatformType, "longitude", j.Longitude, "latitude", j.Latitude,
                "heightDiffer", j.heightDiffer, "company", j.Company, "person", j.Person, "prjAddress", j.PrjAddress,
                "projector", j.Projector, "construction", j.Construction, "builder", j.Builder, "attorney", j.Attorney,
                "supervisor", j.Supervisor, "certificate", j.Certificate, "contract", j.Contract, "buildingDate", j.BuildingDate,
                "pileShape", j.PileShape, "designStrength", j.DesignStrength, "topElevation", j.TopElevation,
                "bottomElevation", j.BottomElevation, "integrity", j.Integrity, "pileType", j.PileType, "directionName", j.DirectionName);
            Add(prj, "sampleInfo", "pipeCnt", s.PipeCnt, "angle", s.Angle, "standard", s.Standard, "psdunit", s.PsdUnit, "gap", s.Gap,
                "testMethod", s.TestMethod, "highPass", s.HighPass, "lowPass", s.LowPass, "digitalFilter", s.DigitalFilter,
                "sampleInterval", s.SampleInterval, "sampleLength", s.SampleLength, "pulseWidth", s.PulseWidth,
                "pluseVoltage", s.PluseVoltage, "setRelayAfterTime", s.SetRelayAfterTime, "setRelayPreTime", s.SetRelayPreTime,
                "testItem", s.TestItem, "judgeType", s.JudgeType, "encoderConnectType", s.EncoderConnectType, "waveShowReverse", s.WaveShowReverse);
            XmlElement chInfos = Add(prj, "chInfos");
            foreach (CPstChnnelInfo c in cfg.ChInfoList)
            {
                // The element names stand as written (pipeIdx, chLanuchState) and differ from the
                // PST writer's pipeNo and chLaunchStatus.
                Add(chInfos, "chInfo", "enable", c.Enable, "pipeIdx", c.PipeIdx, "pipeName", c.PipeName, "startDepth", c.StartDepth,
                    "plugDepth", c.PlugDepth, "chLanuchState", c.ChLaunchStatus);
            }
            XmlElement sectInfos = Add(prj, "sectInfos");
            foreach (CPstSectInfo si in sects.Select(d => d.SectInfo))
            {
                // Both start depths are scaled by 1000 in the same way as pileLen, so 1.25 gives
                // 1250.
                Add(sectInfos, "sectInfo", "enable", si.Enable, "sectNo", si.SectNo, "pipeSpacing", si.PipeSpacing, "delay", si.Delay,
                    "gain", si.Gain, "sysDelay", si.SysDelay, "sampleLength", si.SampleLength, "sourNO", si.SourNO, "destNO", si.DestNO,
                    "sourStartDepth", si.SourStartDepth * 1000f, "destStartDepth", si.DestStartDepth * 1000f, "sectName", si.SectName,
                    "judgeType", si.JudgeType, "judgeLiminalVal", si.JudgeLiminalVal);
            }
            AddAmendPulley(prj, cfg);
        }

        static void AddPssSects(XmlNode parent, List<CPstSectData> sects)
        {
            // Writes one sect element per section in list order, each holding its defects, its
            // criteria and a ps list of point records.
            XmlElement sectsNode = Add(parent, "sects");
            foreach (CPstSectData sect in sects)
            {
                XmlElement s = Add(sectsNode, "sect");
                XmlElement defects = Add(s, "defects");
                foreach (CPstDefect d in sect.DefectList)
                {
                    // Type and grade are cast to int so that they are stored as numbers; Text
                    // would otherwise give the enum names.
                    Add(defects, "defect", "type", (int)d.Type, "grade", (int)d.Grade, "startDepth", d.StartDepth, "endDepth", d.EndDepth, "desc", d.Desc);
                }
                CPstStandardJudge j = sect.StandardJudge;
                // listWaveAmpFactor is saved with the criteria, so each section's display
                // amplitude step is kept in the file.
                Add(s, "standardJudge", "isManualVC", j.IsManualVC, "standradVC", j.StandradVC, "manualVC", j.ManualVC,
                    "isManualAC", j.IsManualAC, "standradAC", j.StandradAC, "manualAC", j.ManualAC,
                    "isManualPSD", j.IsManualPSD, "standradPSD", j.StandradPSD, "manualPSD", j.ManualPSD,
                    "isManualHF", j.IsManualHF, "standradHF", j.StandradHF, "manualHF", j.ManualHF, "isJoinCal", j.IsJoinCal,
                    "singleSectStandradVc", j.SingleSectStandradVc, "singleSectManualVc", j.SingleSectManualVc,
                    "listWaveAmpFactor", j.ListWaveAmpFactor);
                XmlElement ps = Add(s, "ps");
                foreach (CPstPointData p in sect.Points)
                {
                    // Each point is one p element whose text is the ';'-joined record from
                    // PointText.
                    Add(ps, "p").InnerText = PointText(p);
                }
            }
        }

        /// <summary>
        /// One point record of the PSS and PST1S layouts: depths in integer thousandths, the wave
        /// as Base64 of a zlib stream of little-endian int16 samples.
        /// </summary>
        internal static string PointText(CPstPointData p)
        {
            // Each sample takes two bytes, so a 500-sample wave gives 1000 bytes before
            // compression.
            byte[] wave = new byte[p.Data.Count * 2];
            for (int i = 0; i < p.Data.Count; i++)
            {
                // Math.Round defaults to rounding half to even, so 1.6 gives 2 and 2.5 gives 2;
                // BitConverter writes the bytes in the machine's byte order.
                BitConverter.GetBytes((short)Math.Round(p.Data[i])).CopyTo(wave, i * 2);
            }
            // Fields in order: effective flag, index, source and destination depth times 1000 and
            // rounded (2.5 gives 2500), rounded pipe spacing, interval, first-time index,
            // first-amp index, gain, delay, compressed wave; the values not passed through Text
            // use their own ToString.
            return string.Join(";", Text(p.Effectived), p.Index, (int)Math.Round(p.SourDepth * 1000), (int)Math.Round(p.DestDepth * 1000),
                (int)Math.Round(p.PipeSpacing), Text(p.SampleInterval), p.FirstTimeIndex, p.FirstAmpIndex, p.Gain, Text(p.Delay),
                Convert.ToBase64String(ZlibHelp.Compress(wave)));
        }
    }
}
