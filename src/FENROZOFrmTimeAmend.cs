/*
 * Dialog that lists every section with a text box holding its time offset, built at run time in
 * the constructor from the controller's section list. OK first asks the controller to save the
 * current state, then snapshots the old offsets, writes the parsed new ones into the controller's
 * offset list and hands the snapshot to ModifyWave. Cancel changes nothing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TorleRo
{
    public class FENROZOFrmTimeAmend : System.Windows.Forms.Form
    {
        private CPSTController _controller;

        Label[] sectsLabel;
        TextBox[] txtTimeAmends;

        private Button btnNo;
        private Button btnOK;
        private Panel panelTimeAmend;
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        
        public FENROZOFrmTimeAmend(ref object Controller)
        {
            InitializeComponent();
            _controller = (CPSTController)Controller;

            // Header labels go on the form at these two points; row i goes in the panel at the
            // same X values, 30 pixels lower per row.
            Point headBeginPt = new Point(30, 13);
            Point valueBeginPt = new Point(130, headBeginPt.Y);

            int panelHeight = 30;

            Label label = new Label();
            label.Name = "headlabel";
            label.Location = new System.Drawing.Point(headBeginPt.X, headBeginPt.Y);
            label.Text = Properties.Resources.FENROZOFrmTimeAmend_FENROZOFrmTimeAmend_1;
            Label label2 = new Label();
            label2.Name = "timeAmend";
            label2.Location = new System.Drawing.Point(valueBeginPt.X, valueBeginPt.Y);
            label2.Text = Properties.Resources.FENROZOFrmTimeAmend_FENROZOFrmTimeAmend_2;
            this.Controls.Add(label);
            this.Controls.Add(label2);

            // TimeAmend is read by the same index, so it must hold at least as many entries as
            // ListSectData.
            int sectCount = _controller.ListSectData.Count;
            sectsLabel = new Label[sectCount];
            txtTimeAmends = new TextBox[sectCount];
            for (int i = 0; i < sectCount; i++)
            {
                sectsLabel[i] = new Label();
                sectsLabel[i].Name = "label" + i;
                sectsLabel[i].Location = new System.Drawing.Point(headBeginPt.X, headBeginPt.Y + i * panelHeight);
                sectsLabel[i].Text = _controller.GetSectName(i);
                panelTimeAmend.Controls.Add(sectsLabel[i]);

                txtTimeAmends[i] = new TextBox();
                txtTimeAmends[i].Name = "txtTimeAmend" + i;
                txtTimeAmends[i].Location = new System.Drawing.Point(valueBeginPt.X, valueBeginPt.Y + i * panelHeight);
                // Offsets are shown in full, so OK writes back the same value for rows left
                // untouched.
                txtTimeAmends[i].Text = string.Format("{0}", _controller.TimeAmend[i]);
                panelTimeAmend.Controls.Add(txtTimeAmends[i]);
            }
            // Layout is capped at ten rows. With 12 sections the buttons sit at 13 + 10*30 = 313
            // and the panel is 13 + 8*30 = 253 high. With 3 sections they sit at 13 + 4*30 + 10 =
            // 143 and the panel is 13 + 2*30 + 23 = 96 high.
            if (sectCount > 10)
            {
                btnOK.Location = new Point(btnOK.Location.X, headBeginPt.Y + 10 * panelHeight);
                btnNo.Location = new Point(btnNo.Location.X, headBeginPt.Y + 10 * panelHeight );
                panelTimeAmend.Height = headBeginPt.Y + 8 * panelHeight;
            }
            else
            {
                btnOK.Location = new Point(btnOK.Location.X, headBeginPt.Y + (sectCount + 1) * panelHeight + 10);
                btnNo.Location = new Point(btnNo.Location.X, headBeginPt.Y + (sectCount + 1) * panelHeight  + 10);
                panelTimeAmend.Height = headBeginPt.Y + (sectCount - 1) * panelHeight + 23;
            }
            // The form height follows the buttons, leaving 50 pixels below them.
            this.Height = btnOK.Bottom + 50;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            //保存修改前的数据
            _controller.SaveOperate();

            //保存修改时间修正前的波形
            List<float> PreTimeAmend = new List<float>(_controller.TimeAmend); 

            // The copy above must be taken before this loop overwrites TimeAmend, or ModifyWave
            // would receive the new offsets instead of the old ones.
            for (int i = 0; i < sectsLabel.Length; i++)
            {
                float val = 0;
                // Empty or unparsable text sets that section's offset to 0.
                float.TryParse(txtTimeAmends[i].Text, out val);
                _controller.TimeAmend[i] = val;
            }
            _controller.ModifyWave(PreTimeAmend);
            this.DialogResult = DialogResult.OK;
        }

        private void btnNo_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FENROZOFrmTimeAmend));
            this.btnNo = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.panelTimeAmend = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // btnNo
            resources.ApplyResources(this.btnNo, "btnNo");
            this.btnNo.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnNo.Name = "btnNo";
            this.btnNo.UseVisualStyleBackColor = true;
            this.btnNo.Click += new System.EventHandler(this.btnNo_Click);
            // btnOK
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // panelTimeAmend
            resources.ApplyResources(this.panelTimeAmend, "panelTimeAmend");
            this.panelTimeAmend.Name = "panelTimeAmend";
            // FENROZOFrmTimeAmend
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnNo;
            this.Controls.Add(this.panelTimeAmend);
            this.Controls.Add(this.btnNo);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FENROZOFrmTimeAmend";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
        }
    }
}
