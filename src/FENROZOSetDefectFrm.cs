/*
 * Shows a dialog for choosing a defect type and grade. OK turns the checked radio buttons' numeric
 * Tag strings into the public Type and Grade fields, and Cancel resets them to Defect and Common,
 * so callers read the fields after the dialog closes.
 */
using System;
using System.Windows.Forms;

namespace TorleRo
{
    public partial class FENROZOSetDefectFrm : Form
    {
        public EDefectType Type;
        public EDefectGrade Grade;

        public FENROZOSetDefectFrm()
        {
            InitializeComponent();
            Type = EDefectType.Defect;
            Grade = EDefectGrade.Common;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            foreach (Control c in gbDefectType.Controls)
            {
                // Every child of the group box must be a RadioButton, or this cast throws.
                if (((RadioButton)c).Checked)
                {
                    // For example, radCrack's Tag "4" becomes (EDefectType)4.
                    Type = (EDefectType)Convert.ToInt32(c.Tag);
                }
            }
            foreach (Control c in gbDefectGrade.Controls)
            {
                if (((RadioButton)c).Checked)
                {
                    Grade = (EDefectGrade)Convert.ToInt32(c.Tag);
                }
            }

            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Type = EDefectType.Defect;
            Grade = EDefectGrade.Common;

            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
    }
}
