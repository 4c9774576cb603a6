/*
 * A modal dialog for editing a pile level and a remark. The constructor preselects the level in a
 * four-item drop-down list and fills in the remark. OK copies the chosen index and the trimmed
 * remark into the public fields and closes with DialogResult.OK. Cancel closes without writing
 * them, so callers should read the fields only after OK.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace TorleRo
{
    public class FENROZOFrmUpdatePstData : Form
    {
        public int PileLevel;
        public string Remark;

        private Label label6;
        private ComboBox cbIntegrity;
        private Label label1;
        private TextBox txtRemark;
        private Button btnCancel;
        private Button btnOK;
        private IContainer components = null;

        public FENROZOFrmUpdatePstData(int? pileLevel, string remark)
        {
            InitializeComponent();
            // A null level selects the first entry. Any other value is used directly as the index,
            // so it must be 0–3, or setting SelectedIndex throws.
            cbIntegrity.SelectedIndex = (pileLevel == null) ? 0 : pileLevel.Value;
            txtRemark.Text = remark;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            PileLevel = cbIntegrity.SelectedIndex;
            Remark = txtRemark.Text.Trim();
            DialogResult = DialogResult.OK;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FENROZOFrmUpdatePstData));
            label6 = new Label();
            cbIntegrity = new ComboBox();
            label1 = new Label();
            txtRemark = new TextBox();
            btnCancel = new Button();
            btnOK = new Button();
            SuspendLayout();

            resources.ApplyResources(label6, "label6");
            label6.Name = "label6";

            resources.ApplyResources(cbIntegrity, "cbIntegrity");
            cbIntegrity.DropDownStyle = ComboBoxStyle.DropDownList;
            cbIntegrity.FormattingEnabled = true;
            cbIntegrity.Items.AddRange(new object[]
            {
                resources.GetString("cbIntegrity.Items"),
                resources.GetString("cbIntegrity.Items1"),
                resources.GetString("cbIntegrity.Items2"),
                resources.GetString("cbIntegrity.Items3")
            });
            cbIntegrity.Name = "cbIntegrity";

            resources.ApplyResources(label1, "label1");
            label1.Name = "label1";

            resources.ApplyResources(txtRemark, "txtRemark");
            txtRemark.Name = "txtRemark";

            resources.ApplyResources(btnCancel, "btnCancel");
            btnCancel.Name = "btnCancel";
            btnCancel.UseVisualStyleBackColor = true;
            btnCancel.Click += new EventHandler(btnCancel_Click);

            resources.ApplyResources(btnOK, "btnOK");
            btnOK.Name = "btnOK";
            btnOK.UseVisualStyleBackColor = true;
            btnOK.Click += new EventHandler(btnOK_Click);

            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(btnOK);
            Controls.Add(btnCancel);
            Controls.Add(txtRemark);
            Controls.Add(label1);
            Controls.Add(label6);
            Controls.Add(cbIntegrity);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FENROZOFrmUpdatePstData";
            ShowIcon = false;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
