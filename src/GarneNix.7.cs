using System;
using System.Windows.Forms;

namespace TorleRo
{
    /// <summary>
    /// Project, Tools and Help menu items whose dialogs do not exist yet (issue 11): the Designer
    /// wires them, and each does nothing until its job is written.
    /// </summary>
    public partial class GarneNix : Form
    {
        private void tsmPrjInfo_Click(object sender, EventArgs e)
        {
        }

        private void tsmPileInfo_Click(object sender, EventArgs e)
        {
        }

        private void tsmSampleInfo_Click(object sender, EventArgs e)
        {
        }

        private void tsmDelayAmend_Click(object sender, EventArgs e)
        {
        }

        private void tsmQuickTiltAmend_Click(object sender, EventArgs e)
        {
        }

        private void tsmDepthAmend_Click(object sender, EventArgs e)
        {
        }

        private void tsmFilter_Click(object sender, EventArgs e)
        {
        }

        private void tsmCriticalCal_Click(object sender, EventArgs e)
        {
        }

        private void tsmCustomCurve_Click(object sender, EventArgs e)
        {
        }

        private void tsmFileMerge_Click(object sender, EventArgs e)
        {
        }

        private void tsmLan_Click(object sender, EventArgs e)
        {
        }

        private void tsmOption_Click(object sender, EventArgs e)
        {
        }

        private void tsDataFmtConvert_Click(object sender, EventArgs e)
        {
        }

        private void tsmAbout_Click(object sender, EventArgs e)
        {
        }

        private void tsmHelpDoc_Click(object sender, EventArgs e)
        {
        }

        private void tsmCloudPlatform_Click(object sender, EventArgs e)
        {
        }

        private void tsmContactUs_Click(object sender, EventArgs e)
        {
        }
    }
}
