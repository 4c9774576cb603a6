using System.Drawing;
using System.Windows.Forms;

namespace TorleRo
{
    /// <summary>
    /// Frame of the small dialogs that are built in code: a fixed dialog with OK and Cancel under
    /// its fields.
    /// </summary>
    internal static class FENROZODialog
    {
        public static void Layout(Form form, string title, int width, int top)
        {
            form.Text = title;
            form.FormBorderStyle = FormBorderStyle.FixedDialog;
            form.StartPosition = FormStartPosition.CenterParent;
            form.MaximizeBox = false;
            form.MinimizeBox = false;
            form.ShowIcon = false;
            form.ShowInTaskbar = false;
            form.ClientSize = new Size(width, top + 40);
            Button btnOK = new Button { Text = "确定", DialogResult = DialogResult.OK, Location = new Point(width - 174, top + 8) };
            Button btnCancel = new Button { Text = "取消", DialogResult = DialogResult.Cancel, Location = new Point(width - 87, top + 8) };
            form.Controls.Add(btnOK);
            form.Controls.Add(btnCancel);
            form.AcceptButton = btnOK;
            form.CancelButton = btnCancel;
        }
    }
}
