using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using TorleRo.Algorithm;
using TorleRo.Properties;

namespace TorleRo
{
    /// <summary>
    /// The Project, Tools and Help menus (the corrections that have their own dialogs, the
    /// calculator and the menus' opening are in GarneNix.ToolbarAndWaveEdit.cs).
    /// </summary>
    public partial class GarneNix : Form
    {
        #region 工程

        private void tsmPrjInfo_Click(object sender, EventArgs e)
        {
            EditInfo(tsmPrjInfo, Ctrller.PrjCfg.JobInfo,
                new[] { "PrjName", "PrjAddress", "Attorney", "Construction", "Builder", "Supervisor", "Company", "Person", "TestTime" },
                new[] { Resources.Fenrozo_TblHead_ProName, Resources.CPSTReport_ProAddr, Resources.GarneNix_PrjInfo_Attorney,
                    Resources.CPSTReport_ConstructionUnit, Resources.CPSTReport_BuildUnit, Resources.CPSTReport_ManageUnit,
                    Resources.CPSTReport_SingleReport_4, Resources.Fenrozo_TblHead_Tester, Resources.CPSTReport_SingleReport_6 });
        }

        private void tsmPileInfo_Click(object sender, EventArgs e)
        {
            // The design strength is an index into the concrete grades.
            EditInfo(tsmPileInfo, Ctrller.PrjCfg.JobInfo,
                new[] { "PileNO", "PileLen", "PileD", "DesignStrength", "BuildingDate", "TopElevation", "BottomElevation" },
                new[] { Resources.CPSTReport_PileName, Resources.CPSTWordDesignAndBuildInfo_3, Resources.CPSTWordDesignAndBuildInfo_2,
                    Resources.CPSTReport_DesignedStrength, Resources.CPSTReport_FillDate, Resources.CPSTReport_DesignTop,
                    Resources.CPSTReport_DesignBottom },
                3, Names(new ConcreteNameList().ht));
        }

        private void tsmSampleInfo_Click(object sender, EventArgs e)
        {
            // The sampling settings are the instrument's record of the test: shown, not edited.
            EditInfo(tsmSampleInfo, Ctrller.PrjCfg.SampleInfo, new[] { "Gap", "SampleInterval", "SampleLength", "PipeCnt" },
                new[] { Resources.GarneNix_SampleInfo_Gap, Resources.GarneNix_SampleInfo_Interval, Resources.GarneNix_SampleInfo_Length,
                    Resources.GarneNix_SampleInfo_PipeCnt }, -1, null, true);
        }

        /// <summary>
        /// The named fields of info in a FENROZOFrmSetValues titled as the menu item; after OK each
        /// text that reads as the field's type is written back, and the window shows the new values.
        /// </summary>
        private void EditInfo(ToolStripMenuItem item, object info, string[] fields, string[] labels, int choiceRow = -1,
            object[] choices = null, bool readOnly = false)
        {
            FieldInfo[] infos = fields.Select(f => info.GetType().GetField(f)).ToArray();
            string[] values = infos.Select(f => f.GetValue(info) is DateTime ? ((DateTime)f.GetValue(info)).ToString(ConstantVal.TimeShort)
                : Convert.ToString(f.GetValue(info))).ToArray();
            FENROZOFrmSetValues dlg = new FENROZOFrmSetValues(item.Text.TrimEnd('.'), labels, values, readOnly);
            if (choiceRow >= 0)
            {
                dlg.SetChoices(choiceRow, choices);
            }
            if (dlg.ShowDialog() == DialogResult.OK && !readOnly)
            {
                Ctrller.SaveOperate();
                for (int i = 0; i < infos.Length; i++)
                {
                    try
                    {
                        infos[i].SetValue(info, Convert.ChangeType(dlg.Values[i], infos[i].FieldType));
                    }
                    catch (FormatException)
                    {
                    }
                }
                ProjectInfoLoad();
                InvalidateAll();
            }
            dlg.Dispose();
        }

        /// <summary>
        /// The names of a name list (index -> name) in index order.
        /// </summary>
        private static object[] Names(System.Collections.Hashtable ht)
        {
            return Enumerable.Range(0, ht.Count).Select(i => ht[i]).ToArray();
        }

        #endregion

        #region 工具

        /// <summary>
        /// Without asking: the current section's spacing is corrected linearly so that it follows
        /// the straight line fitted to its first-arrival times by depth, which leaves the velocity
        /// without a trend along the section.
        /// </summary>
        private void tsmQuickTiltAmend_Click(object sender, EventArgs e)
        {
            CPstSectData sect = Ctrller.ListSectData[Ctrller.CurSectNo];
            List<float> depths = sect.Points.Select(p => p.DestDepth).ToList();
            List<float> times = sect.Points.Select(p => p.FirstTime).ToList();
            if (depths.Count < 2 || depths.Max() == depths.Min())
                return;
            float depth = depths.Average(), time = times.Average();
            float slope = depths.Zip(times, (z, t) => (z - depth) * (t - time)).Sum() / depths.Sum(z => (z - depth) * (z - depth));
            float spacing = sect.SectInfo.PipeSpacing;
            Ctrller.LineTiltAmend(Ctrller.CurSectNo, spacing * slope * (depths.Min() - depth) / time, spacing * slope * (depths.Max() - depth) / time);
            Ctrller.PstData.CalAllStandard();
            WavesEdited();
        }

        /// <summary>
        /// A delay (us) per section added to the start time of all its waves, so its first-arrival
        /// times move by it.
        /// </summary>
        private void tsmDelayAmend_Click(object sender, EventArgs e)
        {
            AmendSections(tsmDelayAmend, (sect, delay) =>
            {
                sect.SectInfo.Delay += delay;
                sect.Points.ForEach(p => p.Delay += delay);
            });
        }

        /// <summary>
        /// A depth (m) per section added to the depths of all its points and to its start depths.
        /// </summary>
        private void tsmDepthAmend_Click(object sender, EventArgs e)
        {
            AmendSections(tsmDepthAmend, (sect, depth) =>
            {
                sect.SectInfo.SourStartDepth += depth;
                sect.SectInfo.DestStartDepth += depth;
                sect.Points.ForEach(p => { p.SourDepth += depth; p.DestDepth += depth; });
            });
        }

        /// <summary>
        /// One value per section, 0 to begin with (text that does not read as a number is 0);
        /// after OK amend applies each to its section and the criteria and views follow.
        /// </summary>
        private void AmendSections(ToolStripMenuItem item, Action<CPstSectData, float> amend)
        {
            int count = Ctrller.ListSectData.Count;
            FENROZOFrmSetValues dlg = new FENROZOFrmSetValues(item.Text.TrimEnd('.'),
                Enumerable.Range(0, count).Select(Ctrller.GetSectName).ToArray(), Enumerable.Repeat("0", count).ToArray());
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                Ctrller.SaveOperate();
                for (int i = 0; i < count; i++)
                {
                    float value;
                    float.TryParse(dlg.Values[i], out value);
                    amend(Ctrller.ListSectData[i], value);
                }
                Ctrller.PstData.CalAllStandard();
                WavesEdited();
            }
            dlg.Dispose();
        }

        /// <summary>
        /// Wavelet de-noising of the current section's waves with the chosen filter and level.
        /// </summary>
        private void tsmFilter_Click(object sender, EventArgs e)
        {
            string[] names = { "db4", "db6", "sym4" };
            FENROZOFrmSetValues dlg = new FENROZOFrmSetValues(tsmFilter.Text.TrimEnd('.'),
                new[] { Resources.GarneNix_Filter_Wavelet, Resources.GarneNix_Filter_Level }, new[] { "0", "3" });
            dlg.SetChoices(0, names);
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                int level;
                int.TryParse(dlg.Values[1], out level);
                Filter filter = new Filter(names[int.Parse(dlg.Values[0])]);
                Ctrller.SaveOperate();
                foreach (CPstPointData point in Ctrller.ListSectData[Ctrller.CurSectNo].Points)
                {
                    point.Data = filter.Denoise(point.Data, Math.Min(Math.Max(level, 1), 6));
                }
                Ctrller.PstData.CalAllStandard(Ctrller.ListSectData[Ctrller.CurSectNo]);
                WavesEdited();
            }
            dlg.Dispose();
        }

        /// <summary>
        /// Per section: whether its velocities join the common critical velocity, and manual
        /// velocity and amplitude criteria (empty: the standard's value, shown in the label).
        /// </summary>
        private void tsmCriticalCal_Click(object sender, EventArgs e)
        {
            List<string> labels = new List<string>(), values = new List<string>();
            for (int i = 0; i < Ctrller.ListSectData.Count; i++)
            {
                CPstStandardJudge judge = Ctrller.ListSectData[i].StandardJudge;
                string name = Ctrller.GetSectName(i) + " ";
                labels.Add(name + Resources.GarneNix_CriticalCal_Join);
                values.Add(judge.IsJoinCal ? "1" : "0");
                labels.Add(string.Format("{0}{1}{2} ({3:F3})", name, Resources.CPSTReport_String_V, Resources.Fenrozo_String_Critical, judge.StandradVC));
                values.Add(judge.IsManualVC ? judge.ManualVC.ToString() : "");
                labels.Add(string.Format("{0}{1}{2} ({3:F2})", name, Resources.CPSTReport_String_A, Resources.Fenrozo_String_Critical, judge.StandradAC));
                values.Add(judge.IsManualAC ? judge.ManualAC.ToString() : "");
            }
            FENROZOFrmSetValues dlg = new FENROZOFrmSetValues(tsmCriticalCal.Text.TrimEnd('.'), labels.ToArray(), values.ToArray());
            for (int i = 0; i < labels.Count; i += 3)
            {
                dlg.SetChoices(i, new[] { Resources.GarneNix_No, Resources.GarneNix_Yes });
            }
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                Ctrller.SaveOperate();
                for (int i = 0; i < Ctrller.ListSectData.Count; i++)
                {
                    CPstStandardJudge judge = Ctrller.ListSectData[i].StandardJudge;
                    judge.IsJoinCal = dlg.Values[3 * i] == "1";
                    judge.IsManualVC = float.TryParse(dlg.Values[3 * i + 1], out judge.ManualVC);
                    judge.IsManualAC = float.TryParse(dlg.Values[3 * i + 2], out judge.ManualAC);
                }
                Ctrller.PstData.CalAllStandard();
                WavesEdited();
            }
            dlg.Dispose();
        }

        /// <summary>
        /// The analysis curves are customised in the curve display settings.
        /// </summary>
        private void tsmCustomCurve_Click(object sender, EventArgs e)
        {
            tsmAnaCurveLayout_Click(sender, e);
        }

        /// <summary>
        /// The chosen files become one: the sections of the later ones join the first file's, a
        /// section of the same name taking the points at depths it lacks, another being added. The
        /// upload mode sets the merged file's EnableUpload; it is saved where the user says and
        /// opened.
        /// </summary>
        private void tsmFileMerge_Click(object sender, EventArgs e)
        {
            CusSaveOpen op = new CusSaveOpen(0, false);
            op.Filter = Resources.GarneNix_tsmOpen_Click_167;
            op.Multiselect = true;
            if (op.ShowDialog() != DialogResult.OK)
                return;
            FENROZOFrmSetValues dlg = new FENROZOFrmSetValues(tsmFileMerge.Text.TrimEnd('.'), new[] { Resources.GarneNix_FileMerge_Mode }, new[] { "0" });
            dlg.SetChoices(0, Names(new MergerMode().ht));
            CusSaveOpen sv = new CusSaveOpen(0, true);
            sv.Filter = Resources.SaveAs_Filter_PST_PSS;
            sv.FilterIndex = 2;
            if (dlg.ShowDialog() != DialogResult.OK || sv.ShowDialog() != DialogResult.OK)
                return;
            bool upload = dlg.Values[0] == ((int)EnumMergerMode.DefaultUpload).ToString();
            CPSTController merged = null;
            foreach (CPSTController other in op.FileNames.Select(f => new CPSTController(f)).Where(c => c.PstData != null))
            {
                List<CPstSectData> sects = merged?.ListSectData;
                for (int i = 0; merged != null && i < other.ListSectData.Count; i++)
                {
                    CPstSectData sect = other.ListSectData[i];
                    sect.SectInfo.SectName = other.GetSectName(i);
                    int at = Enumerable.Range(0, sects.Count).Where(s => merged.GetSectName(s) == sect.SectInfo.SectName).DefaultIfEmpty(-1).First();
                    if (at < 0)
                    {
                        sect.SectInfo.SectNo = sects.Count;
                        sects.Add(sect);
                        continue;
                    }
                    sects[at].Points.AddRange(sect.Points.Where(p => merged.GetDepthIdx(at, p.DestDepth) < 0).ToList());
                    sects[at].Points.Sort((a, b) => a.DestDepth.CompareTo(b.DestDepth));
                }
                merged = merged ?? other;
            }
            if (merged == null)
                return;
            merged.PrjCfg.JobInfo.EnableUpload = upload;
            merged.SaveFile(sv.FileName);
            LoadFile(sv.FileName);
        }

        /// <summary>
        /// Chinese and English take turns; the choice is kept in the MultLan setting and the window
        /// and its views are labelled anew at once. The texts the window sets at run time (the
        /// file in the title and the status bar, the analysed count) are set again after.
        /// </summary>
        private void tsmLan_Click(object sender, EventArgs e)
        {
            string title = Text.Substring(Resources.GarneNix_title.Length);
            string file = statusBarInfo.Text.Substring(Resources.GarneNix_tsmOpen_Click_BarInfo.Length);
            string count = lbAnaCnt.Text;
            string lang = ConstantVal.MulLan == Resources.Lan_EN ? "zh-CN" : Resources.Lan_EN;
            ConfigHelper.SetAppConfig(ConstantVal.Lan, lang);
            Program.SetLang(lang, this);
            foreach (UserControl ctrl in new UserControl[] { pstPointWave, pstAnalyserWave, pstListWave, pstDataTable, pstMultiPileDefectView })
            {
                Program.SetUserCtrlLang(lang, ctrl);
            }
            Text = Resources.GarneNix_title + title;
            statusBarInfo.Text = Resources.GarneNix_tsmOpen_Click_BarInfo + file;
            lbAnaCnt.Text = count;
        }

        /// <summary>
        /// The program's setting that no other item sets: the cloud platform uploads go to (the
        /// "platform" setting, its names as Platform.GetPlatformName gives them).
        /// </summary>
        private void tsmOption_Click(object sender, EventArgs e)
        {
            int platform;
            int.TryParse(ConfigHelper.GetAppConfig("platform"), out platform);
            FENROZOFrmSetValues dlg = new FENROZOFrmSetValues(tsmOption.Text.TrimEnd('.'), new[] { Resources.GarneNix_Option_Platform }, new[] { platform.ToString() });
            dlg.SetChoices(0, new[] { Resources.Platform_0, Resources.Platform_1, Resources.Platform_0, Resources.Platform_2 });
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                ConfigHelper.SetAppConfig("platform", dlg.Values[0]);
            }
            dlg.Dispose();
        }

        /// <summary>
        /// The chosen files of the PST format (waves in the .PSD beside them) are written as .pst1s
        /// files of the same name; other formats need no conversion.
        /// </summary>
        private void tsDataFmtConvert_Click(object sender, EventArgs e)
        {
            CusSaveOpen op = new CusSaveOpen(0, false);
            op.Filter = Resources.GarneNix_tsmOpen_Click_167;
            op.Multiselect = true;
            if (op.ShowDialog() != DialogResult.OK)
                return;
            int count = 0;
            foreach (string file in op.FileNames)
            {
                XmlDocument xml = new XmlDocument();
                xml.Load(file);
                string root = xml.DocumentElement.Name;
                CvtPstDataBase cvt = root == "pst" ? new CvtPstDataCvtPst(xml) : root == "pss" ? (CvtPstDataBase)new CvtPstDataPss(xml) : new CvtPstDataPst1S(xml);
                cvt.FileName = Path.ChangeExtension(file, "");
                if (cvt.ReadData())
                {
                    cvt.SaveToPst1s(cvt.FileName + "pst1s");
                    count++;
                }
            }
            MessageBox.Show(string.Format(Resources.GarneNix_DataFmtConvert_Done, count), Resources.GarneNix_Prompt);
        }

        #endregion

        #region 帮助

        private void tsmAbout_Click(object sender, EventArgs e)
        {
            MessageBox.Show(string.Format("{0} {1}", Resources.GarneNix_title, typeof(GarneNix).Assembly.GetName().Version), tsmAbout.Text.TrimEnd('.'));
        }

        /// <summary>
        /// Opens Help.pdf beside the program.
        /// </summary>
        private void tsmHelpDoc_Click(object sender, EventArgs e)
        {
            string doc = Path.Combine(Application.StartupPath, "Help.pdf");
            if (File.Exists(doc))
            {
                Process.Start(doc);
            }
            else
            {
                MessageBox.Show(Resources.String168, Resources.GarneNix_Prompt);
            }
        }

        /// <summary>
        /// Uploads the current file to the platform of the "platform" setting with the integrity
        /// grade and the remark asked for here.
        /// </summary>
        private void tsmCloudPlatform_Click(object sender, EventArgs e)
        {
            if (Ctrller?.PstData == null)
            {
                MessageBox.Show(Resources.String166, Resources.GarneNix_Prompt);
                return;
            }
            CPstJobInfo job = Ctrller.PrjCfg.JobInfo;
            FENROZOFrmUpdatePstData dlg = new FENROZOFrmUpdatePstData(job.Integrity, "");
            dlg.Text = Platform.GetPlatformName();
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                Dictionary<string, string> fields = new Dictionary<string, string>
                {
                    { "basicinfoId", job.BasicInfoId }, { "pileNo", job.PileNO }, { "pileLevel", dlg.PileLevel.ToString() }, { "remark", dlg.Remark }
                };
                string answer = ServiceAPI.UploadFile(Platform.GetPlatformURL(), Ctrller.CurFileName, fields);
                MessageBox.Show(answer != null ? Resources.GarneNix_CloudPlatform_OK : Resources.GarneNix_CloudPlatform_Fail, dlg.Text);
            }
            dlg.Dispose();
        }

        private void tsmContactUs_Click(object sender, EventArgs e)
        {
            pstReport.CPSTReport.openReport("http://www.vendor.example");
        }

        #endregion
    }
}
