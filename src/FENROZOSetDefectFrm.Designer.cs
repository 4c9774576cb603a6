namespace TorleRo
{
    partial class FENROZOSetDefectFrm
    {
        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FENROZOSetDefectFrm));
            this.radConvex = new System.Windows.Forms.RadioButton();
            this.gbDefectType = new System.Windows.Forms.GroupBox();
            this.radSegregation = new System.Windows.Forms.RadioButton();
            this.radCrack = new System.Windows.Forms.RadioButton();
            this.radDefect = new System.Windows.Forms.RadioButton();
            this.radMud = new System.Windows.Forms.RadioButton();
            this.radSediment = new System.Windows.Forms.RadioButton();
            this.radBroken = new System.Windows.Forms.RadioButton();
            this.radConcave = new System.Windows.Forms.RadioButton();
            this.btnCancel = new System.Windows.Forms.Button();
            this.gbDefectGrade = new System.Windows.Forms.GroupBox();
            this.radSerious = new System.Windows.Forms.RadioButton();
            this.radCommon = new System.Windows.Forms.RadioButton();
            this.radMinor = new System.Windows.Forms.RadioButton();
            this.btnOK = new System.Windows.Forms.Button();
            this.gbDefectType.SuspendLayout();
            this.gbDefectGrade.SuspendLayout();
            this.SuspendLayout();
            // 
            // radConvex
            // 
            resources.ApplyResources(this.radConvex, "radConvex");
            this.radConvex.Name = "radConvex";
            this.radConvex.Tag = "0";
            this.radConvex.UseVisualStyleBackColor = true;
            // 
            // gbDefectType
            // 
            resources.ApplyResources(this.gbDefectType, "gbDefectType");
            this.gbDefectType.Controls.Add(this.radSegregation);
            this.gbDefectType.Controls.Add(this.radCrack);
            this.gbDefectType.Controls.Add(this.radDefect);
            this.gbDefectType.Controls.Add(this.radMud);
            this.gbDefectType.Controls.Add(this.radSediment);
            this.gbDefectType.Controls.Add(this.radBroken);
            this.gbDefectType.Controls.Add(this.radConcave);
            this.gbDefectType.Controls.Add(this.radConvex);
            this.gbDefectType.Name = "gbDefectType";
            this.gbDefectType.TabStop = false;
            // 
            // radSegregation
            // 
            resources.ApplyResources(this.radSegregation, "radSegregation");
            this.radSegregation.Name = "radSegregation";
            this.radSegregation.Tag = "3";
            this.radSegregation.UseVisualStyleBackColor = true;
            // 
            // radCrack
            // 
            resources.ApplyResources(this.radCrack, "radCrack");
            this.radCrack.Name = "radCrack";
            this.radCrack.Tag = "4";
            this.radCrack.UseVisualStyleBackColor = true;
            // 
            // radDefect
            // 
            resources.ApplyResources(this.radDefect, "radDefect");
            this.radDefect.Checked = true;
            this.radDefect.Name = "radDefect";
            this.radDefect.TabStop = true;
            this.radDefect.Tag = "5";
            this.radDefect.UseVisualStyleBackColor = true;
            // 
            // radMud
            // 
            resources.ApplyResources(this.radMud, "radMud");
            this.radMud.Name = "radMud";
            this.radMud.Tag = "6";
            this.radMud.UseVisualStyleBackColor = true;
            // 
            // radSediment
            // 
            resources.ApplyResources(this.radSediment, "radSediment");
            this.radSediment.Name = "radSediment";
            this.radSediment.Tag = "7";
            this.radSediment.UseVisualStyleBackColor = true;
            // 
            // radBroken
            // 
            resources.ApplyResources(this.radBroken, "radBroken");
            this.radBroken.Name = "radBroken";
            this.radBroken.Tag = "2";
            this.radBroken.UseVisualStyleBackColor = true;
            // 
            // radConcave
            // 
            resources.ApplyResources(this.radConcave, "radConcave");
            this.radConcave.Name = "radConcave";
            this.radConcave.Tag = "1";
            this.radConcave.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // gbDefectGrade
            // 
            resources.ApplyResources(this.gbDefectGrade, "gbDefectGrade");
            this.gbDefectGrade.Controls.Add(this.radSerious);
            this.gbDefectGrade.Controls.Add(this.radCommon);
            this.gbDefectGrade.Controls.Add(this.radMinor);
            this.gbDefectGrade.Name = "gbDefectGrade";
            this.gbDefectGrade.TabStop = false;
            // 
            // radSerious
            // 
            resources.ApplyResources(this.radSerious, "radSerious");
            this.radSerious.Name = "radSerious";
            this.radSerious.Tag = "2";
            this.radSerious.UseVisualStyleBackColor = true;
            // 
            // radCommon
            // 
            resources.ApplyResources(this.radCommon, "radCommon");
            this.radCommon.Checked = true;
            this.radCommon.Name = "radCommon";
            this.radCommon.TabStop = true;
            this.radCommon.Tag = "1";
            this.radCommon.UseVisualStyleBackColor = true;
            // 
            // radMinor
            // 
            resources.ApplyResources(this.radMinor, "radMinor");
            this.radMinor.Name = "radMinor";
            this.radMinor.Tag = "0";
            this.radMinor.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // FENROZOSetDefectFrm
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.gbDefectGrade);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.gbDefectType);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FENROZOSetDefectFrm";
            this.TopMost = true;
            this.gbDefectType.ResumeLayout(false);
            this.gbDefectType.PerformLayout();
            this.gbDefectGrade.ResumeLayout(false);
            this.gbDefectGrade.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.RadioButton radConvex;
        private System.Windows.Forms.GroupBox gbDefectType;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.GroupBox gbDefectGrade;
        private System.Windows.Forms.RadioButton radMinor;
        private System.Windows.Forms.RadioButton radBroken;
        private System.Windows.Forms.RadioButton radConcave;
        private System.Windows.Forms.RadioButton radSegregation;
        private System.Windows.Forms.RadioButton radCrack;
        private System.Windows.Forms.RadioButton radDefect;
        private System.Windows.Forms.RadioButton radMud;
        private System.Windows.Forms.RadioButton radSediment;
        private System.Windows.Forms.RadioButton radSerious;
        private System.Windows.Forms.RadioButton radCommon;
        private System.Windows.Forms.Button btnOK;
    }
}
