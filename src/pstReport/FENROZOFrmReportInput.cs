/*
 * Modal dialog that asks for one or two text values. The constructor sets the title and prompts
 * and hides the second row when its prompt is empty. OK checks the entries and only then copies
 * them to the public fields and closes with DialogResult.OK, while Cancel closes with
 * DialogResult.Cancel.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace TorleRo.pstReport
{
    public class FENROZOFrmReportInput : System.Windows.Forms.Form
    {
        /// <summary>
        /// Both fields stay null until an OK passes all checks.
        /// </summary>
        public string input1, input2;

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtInput1;
        private System.Windows.Forms.TextBox txtInput2;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// An empty prompt2 hides the second label and box, and OK then does not require the second
        /// value. prompt2 must not be null.
        /// </summary>
        public FENROZOFrmReportInput(string frmText, string prompt1, string prompt2)
        {
            //
            // Windows 窗体设计器支持所必需的
            //
            InitializeComponent();
            this.Text = frmText;
            this.label1.Text = prompt1;
            if (prompt2.Length == 0)
            {
                label2.Visible = false;
                txtInput2.Visible = false;
            }
            this.label2.Text = prompt2;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FENROZOFrmReportInput));
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.txtInput1 = new System.Windows.Forms.TextBox();
            this.txtInput2 = new System.Windows.Forms.TextBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // txtInput1
            // 
            resources.ApplyResources(this.txtInput1, "txtInput1");
            this.txtInput1.Name = "txtInput1";
            // 
            // txtInput2
            // 
            resources.ApplyResources(this.txtInput2, "txtInput2");
            this.txtInput2.Name = "txtInput2";
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // FENROZOFrmReportInput
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.txtInput2);
            this.Controls.Add(this.txtInput1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FENROZOFrmReportInput";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// btnOK has no DialogResult of its own, so after a failed check the dialog stays open for
        /// correction.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            if (txtInput1.Text.Length == 0)
            {
                MessageBox.Show(label1.Text + TorleRo.Properties.Resources.FENROZOFrmReportInput_btnOK_Click_0,
                    TorleRo.Properties.Resources.FENROZOFrmReportInput_btnOK_Click_1, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else if (txtInput2.Visible && txtInput2.Text.Length == 0)
            {
                MessageBox.Show(label2.Text + TorleRo.Properties.Resources.FENROZOFrmReportInput_btnOK_Click_0,
                    TorleRo.Properties.Resources.FENROZOFrmReportInput_btnOK_Click_1, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                string str = txtInput1.Text;
                // String.Equals compares ordinally and is case-sensitive, so only an exact match
                // with either resource text is refused.
                if (str.Equals(TorleRo.Properties.Resources.FENROZOFrmReportInput_btnOK_Click_3) ||
                    str.Equals(TorleRo.Properties.Resources.FENROZOFrmReportInput_btnOK_Click_4))
                {
                    MessageBox.Show(label1.Text + TorleRo.Properties.Resources.FENROZOFrmReportInput_btnOK_Click_2 + str,
                        TorleRo.Properties.Resources.FENROZOFrmReportInput_btnOK_Click_1, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // input1 and input2 are set only when every check passes. Setting DialogResult then
                // closes the modal dialog.
                input1 = txtInput1.Text;
                input2 = txtInput2.Text;
                this.DialogResult = DialogResult.OK;
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // The button's own DialogResult is also Cancel, and the form's CancelButton is this
            // button, so Escape closes the dialog the same way.
            this.DialogResult = DialogResult.Cancel;
        }

    }
}
