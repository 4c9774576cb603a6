/*
 * Shows a defect's section name and depth range above a multiline box holding its description. The
 * caller shows the dialog and, after OK, reads the edited text from Descript.
 */
using System.Drawing;
using System.Windows.Forms;

namespace TorleRo
{
    /// <summary>
    /// Edits the description of one defect (a row of the main window's defect list).
    /// </summary>
    public class FENROZOFrmEditDescript : Form
    {
        private TextBox txtDescript;

        public FENROZOFrmEditDescript(string sectName, string depthRange, string descript)
        {
            Label lbDefect = new Label { AutoSize = true, Location = new Point(12, 12), Text = string.Format("剖面：{0}    深度：{1} m", sectName, depthRange) };
            txtDescript = new TextBox { Multiline = true, Location = new Point(12, 36), Size = new Size(336, 80), Text = descript };
            Controls.Add(lbDefect);
            Controls.Add(txtDescript);
            // 120 is the top of the button row, just below the text box, which ends at 36 + 80 =
            // 116.
            FENROZODialog.Layout(this, "缺陷描述", 360, 120);
        }

        public string Descript
        {
            get { return txtDescript.Text; }
        }
    }
}
