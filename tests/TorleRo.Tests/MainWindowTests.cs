/*
 * Drives the main window as a user would, then checks the controller's state, the files written
 * and pictures of the views. Open copies a sample and every file sharing its base name into a new
 * folder and shows the window there. Find, Items and Click look up controls and menu or toolbar
 * items by name anywhere in their trees. Answering runs an action while a 50 ms timer answers
 * message boxes and hands other modal dialogs to a callback. Snap turns a view's picture into
 * base64 PNG text, so two drawings compare as strings. Private handlers and fields are reached by
 * reflection where no control reaches them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using Res = TorleRo.Properties.Resources;

namespace TorleRo.Tests
{
    /// <summary>
    /// The main window driven as a user drives it: menu items, toolbar buttons and its fields.
    /// </summary>
    public class MainWindowTests
    {
        /// <summary>
        /// Opens the window on a copy of the sample (and its wave file) in a new folder.
        /// </summary>
        internal static GarneNix Open(string sample, out string path)
        {
            string dir = DataFileTests.NewDir();
            // The pattern is the base name plus ".*", so the sample's companions, such as its wave
            // file, land beside it.
            foreach (string file in Directory.GetFiles(Path.GetDirectoryName(DataFileTests.DataFile(sample)), Path.GetFileNameWithoutExtension(sample) + ".*"))
            {
                File.Copy(file, Path.Combine(dir, Path.GetFileName(file)));
            }
            path = Path.Combine(dir, sample);
            GarneNix form = new GarneNix(path);
            form.Show();
            // Lets the messages queued by Show, such as load, layout and paint, run before any
            // test reads the controls.
            Application.DoEvents();
            return form;
        }

        internal static T Find<T>(Form form, string name) where T : Control
        {
            // Searches all descendants; an unknown name throws on [0], and a control of another
            // type throws on the cast.
            return (T)form.Controls.Find(name, true)[0];
        }

        static IEnumerable<ToolStripItem> Items(ToolStripItemCollection items)
        {
            // Flattens a menu tree depth-first, each item followed by its drop-down items, so
            // nested menu entries can be found by name.
            return items.Cast<ToolStripItem>().SelectMany(i => new[] { i }.Concat(i is ToolStripDropDownItem ? Items(((ToolStripDropDownItem)i).DropDownItems) : new ToolStripItem[0]));
        }

        /// <summary>
        /// One of the views in the middle panel (the multi-section view holds others of the same
        /// names).
        /// </summary>
        static Control View(Form form, string name)
        {
            // Controls[name] looks only at direct children of the wave panel, so the same-named
            // views inside the multi-section view are not picked up; a missing name gives null.
            return Find<Control>(form, "wave").Controls[name];
        }

        internal static void Click(Form form, string name)
        {
            // Menu items come before toolbar items, so First prefers a menu item when both share a
            // name; no match throws.
            Items(form.MainMenuStrip.Items).Concat(Items(Find<ToolStrip>(form, "toolBar").Items)).First(i => i.Name == name).PerformClick();
        }

        /// <summary>
        /// Runs act answering each message box it shows (Mono's MessageBoxForm) with answer, and
        /// returns the boxes' texts; each other dialog it opens is handed once to fill.
        /// </summary>
        internal static List<string> Answering(DialogResult answer, Action act, Action<Form> fill = null)
        {
            HashSet<Form> filled = new HashSet<Form>();
            List<string> texts = new List<string>();
            Type box = typeof(MessageBox).GetNestedType("MessageBoxForm", BindingFlags.NonPublic);
            Timer timer = new Timer { Interval = 50 };
            // A Windows Forms timer ticks on the UI thread; a modal dialog pumps messages in its
            // own loop, so ticks still arrive while act is blocked inside ShowDialog.
            timer.Tick += (s, e) =>
            {
                // ToList takes a snapshot first, because setting DialogResult closes the box and
                // changes OpenForms during the loop.
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.GetType() == box).ToList())
                {
                    texts.Add((string)box.GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f));
                    f.DialogResult = answer;
                }
                // fill != null is tested before filled.Add, so nothing is recorded without a
                // callback; Add returns false for a dialog already seen, so a dialog that stays
                // open across ticks is filled only once.
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.GetType() != box && fill != null && filled.Add(f)).ToList())
                {
                    fill(f);
                }
            };
            timer.Start();
            try
            {
                act();
            }
            finally
            {
                // Disposing the timer in finally stops it from answering dialogs of later steps,
                // even when act throws.
                timer.Dispose();
            }
            // The texts are in the order the boxes were found, which lets callers assert on a
            // refusal's exact message.
            return texts;
        }

        /// <summary>
        /// Types text into the box and presses Enter.
        /// </summary>
        static List<string> Enter(GarneNix form, string box, string text)
        {
            TextBox txt = Find<TextBox>(form, box);
            txt.Text = text;
            // OnKeyDown is protected, so it is invoked by reflection; it raises the box's KeyDown
            // handlers as a real Return key would, and any message they show is answered OK.
            MethodInfo keyDown = typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance);
            return Answering(DialogResult.OK, () => keyDown.Invoke(txt, new object[] { new KeyEventArgs(Keys.Return) }));
        }

        /// <summary>
        /// What a view's picture shows, as PNG bytes.
        /// </summary>
        static string Snap(GarneNix form, string view)
        {
            // false limits the search to the view's direct children.
            Control pic = View(form, view).Controls.Find("pictureBox1", false)[0];
            using (Bitmap bmp = new Bitmap(pic.Width, pic.Height))
            using (MemoryStream png = new MemoryStream())
            {
                // Draws the control at its current size; equal strings mean identical pictures.
                pic.DrawToBitmap(bmp, new Rectangle(0, 0, pic.Width, pic.Height));
                bmp.Save(png, System.Drawing.Imaging.ImageFormat.Png);
                return Convert.ToBase64String(png.ToArray());
            }
        }

        /// <summary>
        /// Loading shows one selected pile with two sections; switching sections, frequency, table
        /// and list views each change what is drawn.
        /// </summary>
        [Fact]
        public void StartShowsTheFileAndTheViewsSwitch()
        {
            using (GarneNix form = Open("Pile1.PSS", out string path))
            {
                ListViewItem pile = Find<ListView>(form, "lvPileList").Items.Cast<ListViewItem>().Single();
                // The list item's Tag holds the full path of the opened copy.
                Assert.True((string)pile.Tag == path && pile.Selected);
                ComboBox sects = Find<ComboBox>(form, "cbSelectedPlane");
                Assert.Equal(new[] { "1:1-2", "2:2-3" }, sects.Items.Cast<string>());
                Assert.Equal("P12", Find<TextBox>(form, "txtPileNo").Text);
                Assert.Equal("3.00", Find<TextBox>(form, "txtPileLen").Text);

                string wave = Snap(form, "pstPointWave");
                // The toolbar switch moves to the next section, and the combo box and the
                // controller agree on index 1.
                Click(form, "tsbSectSwitch");
                Assert.Equal(1, sects.SelectedIndex);
                Assert.Equal(1, form.Ctrller.CurSectNo);
                string sect2 = Snap(form, "pstPointWave");
                Assert.NotEqual(wave, sect2);
                Click(form, "tsmFreqView");
                Assert.NotEqual(sect2, Snap(form, "pstPointWave"));
                // Toggling back to the time view restores exactly section 2's earlier picture.
                Click(form, "tsbFreqORTimeView");
                Assert.Equal(sect2, Snap(form, "pstPointWave"));

                Click(form, "tsmTableView");
                Assert.True(View(form, "pstDataTable").Visible);
                Assert.False(View(form, "pstListWave").Visible);
                // The view button cycles the view type: one click gives 2 and shows the list wave
                // view, the next gives 0 and draws that view differently.
                Click(form, "tsbView");
                Assert.Equal(2, form.Ctrller.UIParam.ViewType);
                Assert.True(View(form, "pstListWave").Visible);
                string grey = Snap(form, "pstListWave");
                Click(form, "tsbView");
                Assert.Equal(0, form.Ctrller.UIParam.ViewType);
                Assert.NotEqual(grey, Snap(form, "pstListWave"));
            }
        }

        [Fact]
        public void PileLengthAndTestDepthTakeGoodValuesAndRefuseBadOnes()
        {
            using (GarneNix form = Open("Pile1.PSS", out string path))
            {
                // The deepest first point is at 0.5 m.
                Assert.Equal(new[] { Res.GarneNix_modifPileLen_1 }, Enter(form, "txtPileLen", "0.3"));
                Assert.Equal("3.00", Find<TextBox>(form, "txtPileLen").Text);
                // An empty list means no message was shown, so 12.5 was accepted and stored in the
                // job info.
                Assert.Empty(Enter(form, "txtPileLen", "12.5"));
                Assert.Equal(12.5f, form.Ctrller.PrjCfg.JobInfo.PileLen);

                Assert.Equal(new[] { Res.GarneNix_modifTestDepth_2 }, Enter(form, "txtTestDepth", "13"));
                Assert.Empty(Enter(form, "txtTestDepth", "2.5"));
                // An accepted test depth is written to every section's start depth, and the box is
                // reformatted to two decimals.
                Assert.All(form.Ctrller.ListSectData, s => Assert.Equal(2.5f, s.SectInfo.DestStartDepth));
                Assert.Equal("2.50", Find<TextBox>(form, "txtTestDepth").Text);
            }
        }

        [Fact]
        public void WavesCopyPasteAndDeleteWithUndoAndRedo()
        {
            using (GarneNix form = Open("Pile1.PSS", out string path))
            {
                CPSTController c = form.Ctrller;
                // The points are read through the controller on each call rather than held, so
                // every assertion sees the section's current list after an edit.
                Func<List<CPstPointData>> points = () => c.ListSectData[0].Points;
                List<float> copied = points()[1].Data.ToList();
                List<float> depths = points().Select(p => p.DestDepth).ToList();
                // The selection is set on the controller directly; copy and paste act on the
                // selected depth.
                c.SelectDepths = new List<float> { depths[1] };
                Click(form, "tsmCpy");
                c.SelectDepths = new List<float> { depths[4] };
                Click(form, "tsmPst");
                Assert.Equal(copied, points()[4].Data);
                // Paste replaces the wave at the target but keeps that point's own depth.
                Assert.Equal(depths[4], points()[4].DestDepth);
                Click(form, "tsmUndo");
                Assert.NotEqual(copied, points()[4].Data);
                Click(form, "tsmRedo");
                Assert.Equal(copied, points()[4].Data);

                // Afterwards the section holds just the first five depths it started with; undo
                // brings the whole list back.
                Click(form, "tsmDel");
                Assert.Equal(depths.Take(5), points().Select(p => p.DestDepth));
                Click(form, "tsmUndo");
                Assert.Equal(depths, points().Select(p => p.DestDepth));
                // The pasted wave survives undoing the delete, so each undo steps back one action
                // only.
                Assert.Equal(copied, points()[4].Data);
            }
        }

        [Fact]
        public void JudgingTheSectionListsItsDefect()
        {
            using (GarneNix form = Open("Pile2.PST", out string path))
            {
                ListView defects = Find<ListView>(form, "lvDescript");
                Assert.Empty(defects.Items);
                // Switching first makes the judgement run on section 2-3.
                Click(form, "tsbSectSwitch");
                Click(form, "tsmJudgeCurSect");
                // The slow point of section 2-3 is at 1.25 m.
                ListViewItem row = defects.Items.Cast<ListViewItem>().Single();
                Assert.Equal("2-3", row.SubItems[0].Text);
                // The range is parsed and compared by Min and Max, so the order of its two numbers
                // does not matter.
                float[] range = row.SubItems[1].Text.Split('-').Select(float.Parse).ToArray();
                Assert.InRange(1.25f, range.Min(), range.Max());
            }
        }

        [Fact]
        public void SaveWritesThePssBesideTheFileAndTheListCountsIt()
        {
            using (GarneNix form = Open("Pile2.PST", out string path))
            {
                Label count = Find<Label>(form, "lbAnaCnt");
                // After the save, the new PSS sits beside the PST, and the label then reads 2/2.
                Assert.Equal("0/1", count.Text);
                // Yes answers the save prompt.
                Answering(DialogResult.Yes, () => Click(form, "tsmSave"));
                Assert.True(File.Exists(Path.ChangeExtension(path, ".PSS")));
                Assert.Equal("2/2", count.Text);
                Assert.Equal(Path.ChangeExtension(path, ".PSS"), form.Ctrller.CurFileName);
                // The status worker reports into the window; it ends before the window goes.
                BackgroundWorker worker = (BackgroundWorker)typeof(GarneNix).GetField("_bgwSaveStatus", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                // DoEvents lets the worker's callbacks, which are posted to this thread, run so
                // IsBusy can turn false.
                while (worker.IsBusy)
                {
                    Application.DoEvents();
                }
            }
        }

        [Fact]
        public void JointAmplitudeScalingStepsEverySection()
        {
            using (GarneNix form = Open("Pile1.PSS", out string path))
            {
                // One factor per section, in section order.
                Func<List<int>> factors = () => form.Ctrller.ListSectData.Select(s => s.StandardJudge.ListWaveAmpFactor).ToList();
                // The joint item toggles: on for the first enlarge, which steps both sections to
                // 2, then off, so the second enlarge steps only the current first section to 3.
                Click(form, "tsmASJoint");
                Click(form, "tsmWaveAmpEnlarge");
                Assert.Equal(new[] { 2, 2 }, factors());
                Click(form, "tsmASJoint");
                Click(form, "tsmWaveAmpEnlarge");
                Assert.Equal(new[] { 3, 2 }, factors());
            }
        }

        /// <summary>
        /// A file that gives no data leaves the no-file state, in which the menus open and the
        /// multi-section views stay; a good file loads again afterwards. Pile5 has the P, X, X
        /// sections that the pile defect view takes.
        /// </summary>
        [Theory]
        [InlineData("Pile1.PSS", "tsmMultiView")]
        [InlineData("Pile5.PSS", "tsmPileDefect")]
        public void ABrokenFileLeavesTheNoFileState(string sample, string view)
        {
            using (GarneNix form = Open(sample, out string path))
            {
                // A file whose text holds no test data.
                File.WriteAllText(Path.Combine(Path.GetDirectoryName(path), "Bad.PSS"), "no test data");
                // The file list is read again, as choosing the project does.
                typeof(GarneNix).GetMethod("cmbPrjList_SelectedIndexChanged", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, null });
                ListView piles = Find<ListView>(form, "lvPileList");
                // The view is opened before the bad file is chosen, so the no-file state is
                // entered with that view showing.
                Click(form, view);
                // Selecting the item loads the file; the error box it raises is answered OK.
                Answering(DialogResult.OK, () => piles.Items.Cast<ListViewItem>().Single(i => ((string)i.Tag).EndsWith("Bad.PSS")).Selected = true);
                Application.DoEvents();
                // A null controller marks the no-file state.
                Assert.Null(form.Ctrller);
                foreach (string menu in new[] { "tsmView", "tsmEdit" })
                {
                    ToolStripMenuItem item = (ToolStripMenuItem)form.MainMenuStrip.Items[menu];
                    // Opening the drop-down runs its opening handlers, which set the items'
                    // enabled state before it is checked.
                    item.ShowDropDown();
                    Assert.All(item.DropDownItems.OfType<ToolStripMenuItem>(), i => Assert.False(i.Enabled));
                    item.HideDropDown();
                }
                // Clearing the selection first makes selecting the good file a fresh change that
                // loads it.
                piles.SelectedItems.Cast<ListViewItem>().ToList().ForEach(i => i.Selected = false);
                piles.Items.Cast<ListViewItem>().Single(i => (string)i.Tag == path).Selected = true;
                Assert.Equal(path, form.Ctrller.CurFileName);
            }
        }

        /// <summary>
        /// Cancel in the save prompt at closing keeps the window and its file.
        /// </summary>
        [Fact]
        public void CancelAtClosingKeepsTheFile()
        {
            using (GarneNix form = Open("Pile1.PSS", out string path))
            {
                // Exactly one message, the save prompt, is shown; Cancel stops the close.
                Assert.Single(Answering(DialogResult.Cancel, () => form.Close()));
                Assert.True(form.Visible);
                Assert.Equal(path, form.Ctrller.PstData.CurFileName);
            }
        }

        /// <summary>
        /// A project folder deleted while its parent stays is dropped from the project list when
        /// it is chosen again, and the window stays usable.
        /// </summary>
        [Fact]
        public void ADeletedProjectFolderIsDropped()
        {
            using (GarneNix form = Open("Pile1.PSS", out string path))
            {
                // Only the copy's own folder is removed; its parent stays.
                Directory.Delete(Path.GetDirectoryName(path), true);
                MethodInfo choose = typeof(GarneNix).GetMethod("cmbPrjList_SelectedIndexChanged", BindingFlags.NonPublic | BindingFlags.Instance);
                // The first message shown when the folder is chosen again is the one for a missing
                // folder.
                Assert.Equal(Res.String169, Answering(DialogResult.OK, () => choose.Invoke(form, new object[] { null, null }))[0]);
                Assert.True(form.MainMenuStrip.Enabled && Find<ToolStrip>(form, "toolBar").Enabled);
            }
        }

        /// <summary>
        /// The curve layout panel, once opened, works on the file chosen after it.
        /// </summary>
        [Fact]
        public void CurveLayoutFollowsTheChosenFile()
        {
            using (GarneNix form = Open("Pile1.PSS", out string path))
            {
                string other = Path.Combine(Path.GetDirectoryName(path), "Pile5.PSS");
                File.Copy(DataFileTests.DataFile("Pile5.PSS"), other);
                // Reads the folder again so the second file appears in the list.
                typeof(GarneNix).GetMethod("cmbPrjList_SelectedIndexChanged", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, null });
                Click(form, "tsmAnaCurveLayout");
                // Single fails unless exactly one panel was opened.
                DalteRo panel = Application.OpenForms.OfType<DalteRo>().Single();
                try
                {
                    // The panel is hidden rather than closed, so the later click must show this
                    // same instance again.
                    panel.Hide();
                    Find<ListView>(form, "lvPileList").Items.Cast<ListViewItem>().Single(i => (string)i.Tag == other).Selected = true;
                    Assert.Equal(other, form.Ctrller.CurFileName);
                    Click(form, "tsmAnaCurveLayout");
                    Assert.True(panel.Visible);
                    CheckBox v = (CheckBox)panel.Controls.Find("cbEnableV", true)[0];
                    // The toggle must reach the controller of the file chosen after the panel
                    // opened.
                    v.Checked = !v.Checked;
                    Assert.Equal(v.Checked, form.Ctrller.UIParam.ShowVH);
                }
                finally
                {
                    // The panel is not a child of the window, so it is disposed here even when an
                    // assertion fails.
                    panel.Dispose();
                }
            }
        }

        /// <summary>
        /// Save As with a bare name: the dialog's filter adds the program's own .PSS suffix, so the
        /// PSS writer is chosen.
        /// </summary>
        [Fact]
        public void SaveAsABareNameWritesAPssThatOpensAgain()
        {
            using (GarneNix form = Open("Pile2.PST", out string path))
            {
                string dir = Path.GetDirectoryName(path);
                // Points the remembered folder for this dialog kind at the test folder, so the
                // dialog opens there.
                CusSaveOpen.DicFilter[(int)CusSaveOpen.KGF_HOW_OPENSAVE.KGF_DATA_PST_2_OPEN] = dir;
                // Yes answers any prompt; ChooseFile types the bare name Z1 into the file dialog
                // and accepts it.
                Answering(DialogResult.Yes, () => Click(form, "tsmSaveAs"), MenuTests.ChooseFile("Z1"));
                // The root element (pss) chooses PssOpr.
                Assert.IsType<PssOpr>(new CPSTData(Path.Combine(dir, "Z1.PSS")).DataOpr);
            }
        }
    }
}
