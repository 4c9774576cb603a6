using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace TorleRo.Tests
{
    public class GlobalTests
    {
        [Fact]
        public void NameListsFollowTheEnumOrder()
        {
            Assert.Equal(Properties.Resources.PileShapeList_PileShapeList_Ellipse, new PileShapeList().ht[(int)EnumPileShapeList.Ellipse]);
            Assert.Equal(Properties.Resources.MergerMode_MergerMode_1, new MergerMode().ht[(int)EnumMergerMode.DefaultUpload]);
            Assert.IsType<Bitmap>(Properties.Resources.打开);
        }
    }
}
