/*
 * Shows a small topmost progress window with no control box. The constructor sets the bar range
 * and a label prefix, and SetProgressBarPos moves the bar, shows the percentage and lets pending
 * window messages run.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using TorleRo.pstReport;

namespace TorleRo.pstReport
{
    public class FENROZOFrmProgress : System.Windows.Forms.Form
    {
        private string _str;
        private delegate void FlushProgress();
        private System.Windows.Forms.ProgressBar pbExport;
        private System.Windows.Forms.Label lblName;
        private System.ComponentModel.IContainer components = null;

        public FENROZOFrmProgress(int _Minimum, int _Maximum, int index = 0)
        {
            InitializeComponent();
            pbExport.Maximum = _Maximum;
            pbExport.Value = pbExport.Minimum = _Minimum;
            pbExport.Step = 1;
            // Index 0 uses one fixed text; any other index is formatted into a second text.
            _str = (index == 0 ? TorleRo.Properties.Resources.FENROZOFrmProgress_0 : string.Format(TorleRo.Properties.Resources.FENROZOFrmProgress_1, index));
        }

        public void SetProgressBarPos(int value)
        {
            if (value <= pbExport.Maximum)
            {
                // The percentage is integer math: 37 of a maximum of 120 shows 30%. Maximum must
                // not be 0, and values above it are skipped.
                lblName.Text = _str + (value * 100 / pbExport.Maximum) + "%";
                pbExport.Value = value;
            }
            // Runs even for skipped values, so the window keeps repainting during long work on the
            // UI thread.
            Application.DoEvents();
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FENROZOFrmProgress));
            this.pbExport = new System.Windows.Forms.ProgressBar();
            this.lblName = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // pbExport
            // 
            resources.ApplyResources(this.pbExport, "pbExport");
            this.pbExport.Name = "pbExport";
            // 
            // lblName
            // 
            resources.ApplyResources(this.lblName, "lblName");
            this.lblName.Name = "lblName";
            // 
            // FENROZOFrmProgress
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ControlBox = false;
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.pbExport);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "FENROZOFrmProgress";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.TopMost = true;
            this.ResumeLayout(false);

        }
        #endregion
    }
}
