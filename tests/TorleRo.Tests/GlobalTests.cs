/*
 * Checks shared helpers: name lists indexed by their enums, the configured platform name and link,
 * column-click sorting in a ListView, the registry command for the link protocol, and CPSTGlobal's
 * parsing, comparison and cloning.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace TorleRo.Tests
{
    public class GlobalTests
    {
        [Fact]
        public void NameListsFollowTheEnumOrder()
        {
            // Each list's ht is indexed by the enum's value and gives back the matching resource
            // string.
            Assert.Equal(Properties.Resources.PileShapeList_PileShapeList_Ellipse, new PileShapeList().ht[(int)EnumPileShapeList.Ellipse]);
            Assert.Equal(Properties.Resources.MergerMode_MergerMode_1, new MergerMode().ht[(int)EnumMergerMode.DefaultUpload]);
            Assert.IsType<Bitmap>(Properties.Resources.打开);
        }

        [Fact]
        public void PlatformFollowsTheConfiguredSetting()
        {
            // App.config sets platform 0.
            Assert.Equal(Properties.Resources.Platform_0, Platform.GetPlatformName());
            Assert.StartsWith("http://", Platform.GetPlatformURL());
        }

        [Fact]
        public void ColumnClickSortsAscendingThenDescending()
        {
            var lv = new ListView { ListViewItemSorter = new ListViewColumnSorter() };
            lv.Items.AddRange(new[] { new ListViewItem("B2"), new ListViewItem("C3"), new ListViewItem("A1") });
            lv.CreateControl(); // Mono sorts only a ListView that has its handle, as a shown one does
            var click = new ColumnClickEventArgs(0);
            // The first click on a column sorts ascending; a second click on the same column
            // reverses it.
            ListViewSortCtrl.ListView_ColumnClick(lv, click);
            Assert.Equal("A1B2C3", string.Concat(lv.Items.Cast<ListViewItem>().Select(i => i.Text)));
            ListViewSortCtrl.ListView_ColumnClick(lv, click);
            Assert.Equal("C3B2A1", string.Concat(lv.Items.Cast<ListViewItem>().Select(i => i.Text)));
        }

        /// <summary>
        /// The link protocol's command line hands the link to the program as its own argument.
        /// </summary>
        [Fact]
        public void ProtocolCommandPassesTheLinkAsAnArgument()
        {
            // Mono keeps the machine's registry in this folder.
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", DataFileTests.NewDir());
            string exe = Path.Combine(DataFileTests.NewDir(), "TorleRo.exe");
            // CreateMsp writes the command under FENROZO in the classes root, quoting the program
            // path and the %1 placeholder separately.
            RegistryControl.CreateMsp(exe);
            using (RegistryKey command = Registry.ClassesRoot.OpenSubKey(@"FENROZO\shell\open\command"))
            {
                Assert.Equal("\"" + exe + "\" \"%1\"", command.GetValue(""));
            }
        }

        [Fact]
        public void GlobalHelpersKeepTheirRules()
        {
            // An empty string reads as 0, and GreaterSingle ignores a difference of 0.0004 but not
            // one of 0.0006.
            Assert.Equal(0f, CPSTGlobal.ToSingle(""));
            Assert.False(CPSTGlobal.GreaterSingle(1.0004f, 1f));
            Assert.True(CPSTGlobal.GreaterSingle(1.0006f, 1f));
            var list = new List<float[]> { new[] { 1f } };
            // Clone copies the inner arrays too, so writing into the copy leaves the original at
            // 1.
            CPSTGlobal.Clone(list)[0][0] = 2f;
            Assert.Equal(1f, list[0][0]);
        }
    }
}
