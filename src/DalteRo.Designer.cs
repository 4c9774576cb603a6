namespace TorleRo
{
    partial class DalteRo
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DalteRo));
            this.label1 = new System.Windows.Forms.Label();
            this.cbEnableV = new System.Windows.Forms.CheckBox();
            this.cbEnableA = new System.Windows.Forms.CheckBox();
            this.cbEnableF = new System.Windows.Forms.CheckBox();
            this.cbEnablePSD = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.hsbV = new System.Windows.Forms.HScrollBar();
            this.hsbA = new System.Windows.Forms.HScrollBar();
            this.hsbF = new System.Windows.Forms.HScrollBar();
            this.hsbPSD = new System.Windows.Forms.HScrollBar();
            this.cbSetPSD = new System.Windows.Forms.CheckBox();
            this.cbSetF = new System.Windows.Forms.CheckBox();
            this.cbSetA = new System.Windows.Forms.CheckBox();
            this.cbSetV = new System.Windows.Forms.CheckBox();
            this.tbVStart = new System.Windows.Forms.TextBox();
            this.tbVEnd = new System.Windows.Forms.TextBox();
            this.tbAEnd = new System.Windows.Forms.TextBox();
            this.tbAStart = new System.Windows.Forms.TextBox();
            this.tbFEnd = new System.Windows.Forms.TextBox();
            this.tbFStart = new System.Windows.Forms.TextBox();
            this.tbPSDEnd = new System.Windows.Forms.TextBox();
            this.tbPSDStart = new System.Windows.Forms.TextBox();
            this.btnConfirm = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.cbEnableLock = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // cbEnableV
            // 
            resources.ApplyResources(this.cbEnableV, "cbEnableV");
            this.cbEnableV.Name = "cbEnableV";
            this.cbEnableV.UseVisualStyleBackColor = true;
            this.cbEnableV.CheckedChanged += new System.EventHandler(this.cbEnableV_CheckedChanged);
            // 
            // cbEnableA
            // 
            resources.ApplyResources(this.cbEnableA, "cbEnableA");
            this.cbEnableA.Name = "cbEnableA";
            this.cbEnableA.UseVisualStyleBackColor = true;
            this.cbEnableA.CheckedChanged += new System.EventHandler(this.cbEnableA_CheckedChanged);
            // 
            // cbEnableF
            // 
            resources.ApplyResources(this.cbEnableF, "cbEnableF");
            this.cbEnableF.Name = "cbEnableF";
            this.cbEnableF.UseVisualStyleBackColor = true;
            this.cbEnableF.CheckedChanged += new System.EventHandler(this.cbEnableF_CheckedChanged);
            // 
            // cbEnablePSD
            // 
            resources.ApplyResources(this.cbEnablePSD, "cbEnablePSD");
            this.cbEnablePSD.Name = "cbEnablePSD";
            this.cbEnablePSD.UseVisualStyleBackColor = true;
            this.cbEnablePSD.CheckedChanged += new System.EventHandler(this.cbEnablePSD_CheckedChanged);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // hsbV
            // 
            resources.ApplyResources(this.hsbV, "hsbV");
            this.hsbV.Name = "hsbV";
            this.hsbV.Scroll += new System.Windows.Forms.ScrollEventHandler(this.hsbV_Scroll);
            // 
            // hsbA
            // 
            resources.ApplyResources(this.hsbA, "hsbA");
            this.hsbA.Name = "hsbA";
            this.hsbA.Scroll += new System.Windows.Forms.ScrollEventHandler(this.hsbA_Scroll);
            // 
            // hsbF
            // 
            resources.ApplyResources(this.hsbF, "hsbF");
            this.hsbF.Name = "hsbF";
            this.hsbF.Scroll += new System.Windows.Forms.ScrollEventHandler(this.hsbF_Scroll);
            // 
            // hsbPSD
            // 
            resources.ApplyResources(this.hsbPSD, "hsbPSD");
            this.hsbPSD.Name = "hsbPSD";
            this.hsbPSD.Scroll += new System.Windows.Forms.ScrollEventHandler(this.hsbPSD_Scroll);
            // 
            // cbSetPSD
            // 
            resources.ApplyResources(this.cbSetPSD, "cbSetPSD");
            this.cbSetPSD.Name = "cbSetPSD";
            this.cbSetPSD.UseVisualStyleBackColor = true;
            this.cbSetPSD.CheckedChanged += new System.EventHandler(this.cbSetPSD_CheckedChanged);
            // 
            // cbSetF
            // 
            resources.ApplyResources(this.cbSetF, "cbSetF");
            this.cbSetF.Name = "cbSetF";
            this.cbSetF.UseVisualStyleBackColor = true;
            this.cbSetF.CheckedChanged += new System.EventHandler(this.cbSetF_CheckedChanged);
            // 
            // cbSetA
            // 
            resources.ApplyResources(this.cbSetA, "cbSetA");
            this.cbSetA.Name = "cbSetA";
            this.cbSetA.UseVisualStyleBackColor = true;
            this.cbSetA.CheckedChanged += new System.EventHandler(this.cbSetA_CheckedChanged);
            // 
            // cbSetV
            // 
            resources.ApplyResources(this.cbSetV, "cbSetV");
            this.cbSetV.Name = "cbSetV";
            this.cbSetV.UseVisualStyleBackColor = true;
            this.cbSetV.CheckedChanged += new System.EventHandler(this.cbSetV_CheckedChanged);
            // 
            // tbVStart
            // 
            resources.ApplyResources(this.tbVStart, "tbVStart");
            this.tbVStart.Name = "tbVStart";
            this.tbVStart.TextChanged += new System.EventHandler(this.tbVStart_TextChanged);
            // 
            // tbVEnd
            // 
            resources.ApplyResources(this.tbVEnd, "tbVEnd");
            this.tbVEnd.Name = "tbVEnd";
            this.tbVEnd.TextChanged += new System.EventHandler(this.tbVEnd_TextChanged);
            // 
            // tbAEnd
            // 
            resources.ApplyResources(this.tbAEnd, "tbAEnd");
            this.tbAEnd.Name = "tbAEnd";
            this.tbAEnd.TextChanged += new System.EventHandler(this.tbAEnd_TextChanged);
            // 
            // tbAStart
            // 
            resources.ApplyResources(this.tbAStart, "tbAStart");
            this.tbAStart.Name = "tbAStart";
            this.tbAStart.TextChanged += new System.EventHandler(this.tbAStart_TextChanged);
            // 
            // tbFEnd
            // 
            resources.ApplyResources(this.tbFEnd, "tbFEnd");
            this.tbFEnd.Name = "tbFEnd";
            this.tbFEnd.TextChanged += new System.EventHandler(this.tbFEnd_TextChanged);
            // 
            // tbFStart
            // 
            resources.ApplyResources(this.tbFStart, "tbFStart");
            this.tbFStart.Name = "tbFStart";
            this.tbFStart.TextChanged += new System.EventHandler(this.tbFStart_TextChanged);
            // 
            // tbPSDEnd
            // 
            resources.ApplyResources(this.tbPSDEnd, "tbPSDEnd");
            this.tbPSDEnd.Name = "tbPSDEnd";
            this.tbPSDEnd.TextChanged += new System.EventHandler(this.tbPSDEnd_TextChanged);
            // 
            // tbPSDStart
            // 
            resources.ApplyResources(this.tbPSDStart, "tbPSDStart");
            this.tbPSDStart.Name = "tbPSDStart";
            this.tbPSDStart.TextChanged += new System.EventHandler(this.tbPSDStart_TextChanged);
            // 
            // btnConfirm
            // 
            resources.ApplyResources(this.btnConfirm, "btnConfirm");
            this.btnConfirm.Name = "btnConfirm";
            this.btnConfirm.UseVisualStyleBackColor = true;
            this.btnConfirm.Click += new System.EventHandler(this.btnConfirm_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // 
            // cbEnableLock
            // 
            resources.ApplyResources(this.cbEnableLock, "cbEnableLock");
            this.cbEnableLock.Name = "cbEnableLock";
            this.cbEnableLock.UseVisualStyleBackColor = true;
            this.cbEnableLock.CheckedChanged += new System.EventHandler(this.cbEnableLock_CheckedChanged);
            // 
            // DalteRo
            // 
            this.AcceptButton = this.btnConfirm;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.cbEnableLock);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.tbPSDEnd);
            this.Controls.Add(this.tbPSDStart);
            this.Controls.Add(this.tbFEnd);
            this.Controls.Add(this.tbFStart);
            this.Controls.Add(this.tbAEnd);
            this.Controls.Add(this.tbAStart);
            this.Controls.Add(this.tbVEnd);
            this.Controls.Add(this.tbVStart);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnConfirm);
            this.Controls.Add(this.cbSetPSD);
            this.Controls.Add(this.cbSetF);
            this.Controls.Add(this.cbSetA);
            this.Controls.Add(this.cbSetV);
            this.Controls.Add(this.hsbPSD);
            this.Controls.Add(this.hsbF);
            this.Controls.Add(this.hsbA);
            this.Controls.Add(this.hsbV);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.cbEnablePSD);
            this.Controls.Add(this.cbEnableF);
            this.Controls.Add(this.cbEnableA);
            this.Controls.Add(this.cbEnableV);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DalteRo";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DalteRo_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox cbEnableV;
        private System.Windows.Forms.CheckBox cbEnableA;
        private System.Windows.Forms.CheckBox cbEnableF;
        private System.Windows.Forms.CheckBox cbEnablePSD;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.HScrollBar hsbV;
        private System.Windows.Forms.HScrollBar hsbA;
        private System.Windows.Forms.HScrollBar hsbF;
        private System.Windows.Forms.HScrollBar hsbPSD;
        private System.Windows.Forms.CheckBox cbSetPSD;
        private System.Windows.Forms.CheckBox cbSetF;
        private System.Windows.Forms.CheckBox cbSetA;
        private System.Windows.Forms.CheckBox cbSetV;
        private System.Windows.Forms.TextBox tbVStart;
        private System.Windows.Forms.TextBox tbVEnd;
        private System.Windows.Forms.TextBox tbAEnd;
        private System.Windows.Forms.TextBox tbAStart;
        private System.Windows.Forms.TextBox tbFEnd;
        private System.Windows.Forms.TextBox tbFStart;
        private System.Windows.Forms.TextBox tbPSDEnd;
        private System.Windows.Forms.TextBox tbPSDStart;
        private System.Windows.Forms.Button btnConfirm;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.CheckBox cbEnableLock;
    }
}
