namespace TorleRo.pstWave
{
    partial class PSTMultiAnaView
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
            this.anaScroll = new System.Windows.Forms.HScrollBar();
            this.WavePane = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // anaScroll
            // 
            this.anaScroll.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            this.anaScroll.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.anaScroll.Location = new System.Drawing.Point(0, 335);
            this.anaScroll.Name = "anaScroll";
            this.anaScroll.Size = new System.Drawing.Size(611, 21);
            this.anaScroll.TabIndex = 0;
            this.anaScroll.UseWaitCursor = true;
            this.anaScroll.Scroll += new System.Windows.Forms.ScrollEventHandler(this.anaScroll_Scroll);
            // 
            // WavePane
            // 
            this.WavePane.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            this.WavePane.Dock = System.Windows.Forms.DockStyle.Fill;
            this.WavePane.Location = new System.Drawing.Point(0, 0);
            this.WavePane.Name = "WavePane";
            this.WavePane.Size = new System.Drawing.Size(611, 335);
            this.WavePane.TabIndex = 2;
            this.WavePane.UseWaitCursor = true;
            // 
            // PSTMultiAnaView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.Controls.Add(this.WavePane);
            this.Controls.Add(this.anaScroll);
            this.Name = "PSTMultiAnaView";
            this.Size = new System.Drawing.Size(611, 356);
            this.UseWaitCursor = true;
            this.Resize += new System.EventHandler(this.PSTMultiAnaView_Resize);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.HScrollBar anaScroll;
        private System.Windows.Forms.Panel WavePane;
    }
}
