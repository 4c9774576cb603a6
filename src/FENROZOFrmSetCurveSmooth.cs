/*
 * Asks for the smoothing point count in a spin box limited to 1..50. The count goes into the
 * public curveSmooth field only when the dialog closes with OK, so after Cancel the field keeps
 * the value passed in.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TorleRo
{
    /// <summary>
    /// Sets how many points the analysis curves are smoothed over (1 = no smoothing).
    /// </summary>
    public class FENROZOFrmSetCurveSmooth : Form
    {
        public int curveSmooth;
        private NumericUpDown nudSmooth;

        public FENROZOFrmSetCurveSmooth(int curveSmooth)
        {
            this.curveSmooth = curveSmooth;
            Label label = new Label { AutoSize = true, Location = new Point(12, 16), Text = "平滑点数（1 为不平滑）：" };
            nudSmooth = new NumericUpDown { Location = new Point(180, 12), Width = 80, Minimum = 1, Maximum = 50 };
            // The value is clamped first because a NumericUpDown throws when given a value outside
            // its range; 0 shows as 1 and 80 as 50.
            nudSmooth.Value = Math.Max(1, Math.Min(50, curveSmooth));
            Controls.Add(label);
            Controls.Add(nudSmooth);
            FENROZODialog.Layout(this, "曲线平滑", 280, 44);
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (DialogResult == DialogResult.OK)
            {
                curveSmooth = (int)nudSmooth.Value;
            }
            base.OnFormClosing(e);
        }
    }
}
