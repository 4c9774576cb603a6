using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using TorleRo;

namespace YLPITAnalyser
{
    /// <summary>
    /// With a file path it renames that file to a new pile number (the caller then saves the open
    /// data there); with "" it selects the first file of the pile list whose name holds the text.
    /// </summary>
    public class YLPITFrmSelectFile : Form
    {
        private readonly string _path;
        private readonly ListView _lvFiles;
        private TextBox txtName;

        public YLPITFrmSelectFile(string path, ListView lvFiles)
        {
            _path = path;
            _lvFiles = lvFiles;
            bool rename = path.Length > 0;
            Label label = new Label { AutoSize = true, Location = new Point(12, 15), Text = rename ? "新桩号：" : "文件名：" };
            txtName = new TextBox { Location = new Point(80, 12), Width = 260, Text = rename ? Path.GetFileNameWithoutExtension(path) : "" };
            Controls.Add(label);
            Controls.Add(txtName);
            FENROZODialog.Layout(this, rename ? "重命名" : "选择文件", 352, 40);
        }

        public string GetNewPileNO()
        {
            return txtName.Text.Trim();
        }

        public string GetNewPath()
        {
            return Path.Combine(Path.GetDirectoryName(_path), GetNewPileNO() + Path.GetExtension(_path));
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (DialogResult == DialogResult.OK)
            {
                e.Cancel = _path.Length > 0 ? !Rename() : !SelectFile();
            }
            base.OnFormClosing(e);
        }

        private bool Rename()
        {
            if (GetNewPileNO().Length == 0 || GetNewPileNO().IndexOfAny(Path.GetInvalidFileNameChars()) >= 0 || File.Exists(GetNewPath()))
            {
                MessageBox.Show("桩号无效或同名文件已存在", TorleRo.Properties.Resources.GarneNix_Prompt);
                return false;
            }
            File.Move(_path, GetNewPath());
            return true;
        }

        private bool SelectFile()
        {
            foreach (ListViewItem item in _lvFiles.Items)
            {
                if (item.Text.IndexOf(txtName.Text.Trim(), StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    item.Selected = true;
                    item.EnsureVisible();
                    return true;
                }
            }
            MessageBox.Show(TorleRo.Properties.Resources.String168, TorleRo.Properties.Resources.GarneNix_Prompt);
            return false;
        }
    }
}
