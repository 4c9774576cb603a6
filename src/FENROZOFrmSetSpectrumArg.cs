/*
 * Offers five refinement factors in a drop-down list, starting from the caller's index, and hands
 * back the chosen index through FreqRefineIndex.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TorleRo
{
    /// <summary>
    /// Chooses the spectrum refinement: index i pads the wave to 2^i times its FFT length.
    /// </summary>
    public class FENROZOFrmSetSpectrumArg : Form
    {
        private ComboBox cbRefine;

        public FENROZOFrmSetSpectrumArg(int spectrumZooming)
        {
            Label label = new Label { AutoSize = true, Location = new Point(12, 16), Text = "频谱细化倍数：" };
            cbRefine = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(120, 12), Width = 100 };
            cbRefine.Items.AddRange(new object[] { "×1", "×2", "×4", "×8", "×16" });
            // The incoming index is clamped to the five items, so -1 selects ×1 and 7 selects ×16.
            cbRefine.SelectedIndex = Math.Max(0, Math.Min(4, spectrumZooming));
            Controls.Add(label);
            Controls.Add(cbRefine);
            FENROZODialog.Layout(this, "频谱细化", 240, 44);
        }

        public int FreqRefineIndex
        {
            // Returns the shown index whatever the dialog result, so the caller checks for OK
            // itself.
            get { return cbRefine.SelectedIndex; }
        }
    }
}
