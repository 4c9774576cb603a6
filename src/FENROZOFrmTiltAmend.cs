/*
 * Dialog for setting the tilt correction start and end values of one section, in linear or
 * non-linear mode chosen by the constructor's type. It works on a deep copy of the controller's
 * per-section tilt array, so switching sections only reads that copy. Nothing reaches the
 * controller until OK passes the entered pair to the linear or non-linear method, or Repeal asks
 * it to remove the correction for the selected section.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TorleRo
{
    //倾斜修正界面
    public class FENROZOFrmTiltAmend : System.Windows.Forms.Form
    {
        private CPSTController _controller;

        private CPstTiltAmend[] tilt;
        private int preSectNo;
        private int tilAmendType;	// 倾斜修正方式

        private Button btnCancel;
        private Button btnOK;
        private Label label1;
        private Label label2;
        private TextBox txtTiltStart;
        private TextBox txtTiltEnd;
        private Label label3;
        private ComboBox cbSelectedPlane;
        private Button btnRepeal;
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        
        /// <summary>
        /// Controller must be a CPSTController or the cast throws, and the controller's current
        /// section index must be valid for both the section list and the tilt array.
        /// </summary>
        public FENROZOFrmTiltAmend(ref object Controller, int type)	// 倾斜修正界面
        {
            InitializeComponent();
            _controller = (CPSTController)Controller;
            tilAmendType = type;
            this.Text = tilAmendType == (int)EnumTiltAmendType.TiltAmendLineal ? Properties.Resources.FENROZOFrmTiltAmend_FENROZOFrmTiltAmend_1 : Properties.Resources.FENROZOFrmTiltAmend_FENROZOFrmTiltAmend_2;

            tilt = CPSTGlobal.Clone(_controller.TiltAmend);//将控制器中内容传递给倾斜修正界面
            cbSelectedPlane.Items.Clear();

            List<CPstSectData> sects = _controller.PstData.PstFileData.SectData;
            for (int i = 0; i < sects.Count; i++)
            {
                cbSelectedPlane.Items.Add(_controller.GetSectName(i));
            }

            // The selection handler is already attached, so when this assignment moves the
            // selection it already fills or clears the boxes for that section; the check below
            // then writes the same values.
            cbSelectedPlane.SelectedIndex = _controller.CurSectNo;
            preSectNo = _controller.CurSectNo;
            if (tilt[_controller.CurSectNo].IsTiltAmend)	// 是否倾斜修正
            {
                txtTiltStart.Text = tilt[_controller.CurSectNo].TiltStart.ToString("F2");
                txtTiltEnd.Text = tilt[_controller.CurSectNo].TiltEnd.ToString("F2");
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            int sectNo = this.cbSelectedPlane.SelectedIndex;

            float start;
            float end;

            // Text that does not parse leaves the value at 0, so an empty box sends a correction
            // from 0 to 0.
            float.TryParse(txtTiltStart.Text, out start);
            float.TryParse(txtTiltEnd.Text, out end);

            tilt[sectNo].TiltStart = start;
            tilt[sectNo].TiltEnd = end;

            bool result = false;

            if (this.tilAmendType == (int)EnumTiltAmendType.TiltAmendLineal)
            {
                result = _controller.LineTiltAmend(sectNo, tilt[sectNo].TiltStart, tilt[sectNo].TiltEnd);
            }
            else
            {
                result = _controller.NoLineTiltAmend(sectNo, tilt[sectNo].TiltStart, tilt[sectNo].TiltEnd);
            }

            // On failure the dialog stays open with a message, because btnOK carries no
            // DialogResult of its own.
            if (result == true)
            {
                this.DialogResult = DialogResult.OK;
            }
            else
            {
                MessageBox.Show(Properties.Resources.FENROZOFrmTiltAmend_btnOK_Click_1);
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        private void cbSelectedPlane_SelectedIndexChanged(object sender, EventArgs e)
        {
            int sectNo = this.cbSelectedPlane.SelectedIndex;
            preSectNo = sectNo;//上一个应该是上次选择的

            // Sections without a correction show empty boxes, so values from the previous
            // selection are not left behind.
            if (tilt[sectNo].IsTiltAmend)
            {
                txtTiltStart.Text = tilt[sectNo].TiltStart.ToString("F2");
                txtTiltEnd.Text = tilt[sectNo].TiltEnd.ToString("F2");
            }
            else
            {
                txtTiltStart.Text = "";
                txtTiltEnd.Text = "";
            }
        }

        private void btnRepeal_Click(object sender, EventArgs e)
        {
            int sectNo = this.cbSelectedPlane.SelectedIndex;
            // Acts on the controller directly and closes with OK, ignoring whatever was typed in
            // the boxes.
            _controller.RepealTiltAmend(sectNo);
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FENROZOFrmTiltAmend));
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.txtTiltStart = new System.Windows.Forms.TextBox();
            this.txtTiltEnd = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.cbSelectedPlane = new System.Windows.Forms.ComboBox();
            this.btnRepeal = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // btnCancel
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // btnOK
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // label1
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // label2
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // txtTiltStart
            resources.ApplyResources(this.txtTiltStart, "txtTiltStart");
            this.txtTiltStart.Name = "txtTiltStart";
            // txtTiltEnd
            resources.ApplyResources(this.txtTiltEnd, "txtTiltEnd");
            this.txtTiltEnd.Name = "txtTiltEnd";
            // label3
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // cbSelectedPlane
            resources.ApplyResources(this.cbSelectedPlane, "cbSelectedPlane");
            this.cbSelectedPlane.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSelectedPlane.FormattingEnabled = true;
            this.cbSelectedPlane.Name = "cbSelectedPlane";
            this.cbSelectedPlane.SelectedIndexChanged += new System.EventHandler(this.cbSelectedPlane_SelectedIndexChanged);
            // btnRepeal
            resources.ApplyResources(this.btnRepeal, "btnRepeal");
            this.btnRepeal.Name = "btnRepeal";
            this.btnRepeal.UseVisualStyleBackColor = true;
            this.btnRepeal.Click += new System.EventHandler(this.btnRepeal_Click);
            // FENROZOFrmTiltAmend
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.btnRepeal);
            this.Controls.Add(this.cbSelectedPlane);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.txtTiltEnd);
            this.Controls.Add(this.txtTiltStart);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FENROZOFrmTiltAmend";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
