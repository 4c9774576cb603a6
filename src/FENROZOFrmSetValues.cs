using System;
using System.Drawing;
using System.Windows.Forms;

namespace TorleRo
{
    /// <summary>
    /// One row per value: a label and a text box, or a drop-down list where SetChoices gave the
    /// row its items. The Project menu's information, the delay, depth and critical-value
    /// tools, the filter and the options edit their values here. Values holds the texts (for a
    /// list, the chosen index) once OK is pressed.
    /// </summary>
    public class FENROZOFrmSetValues : Form
    {
        public string[] Values;

        private Control[] boxes;
        private Button btnOK;
        private Button btnCancel;

        public FENROZOFrmSetValues(string title, string[] labels, string[] values, bool readOnly = false)
        {
            Text = title;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;

            // Rows are 30 px apart; beyond 15 rows the form scrolls.
            boxes = new Control[labels.Length];
            for (int i = 0; i < labels.Length; i++)
            {
                Controls.Add(new Label { Text = labels[i], Location = new Point(12, 15 + i * 30), Size = new Size(150, 23) });
                boxes[i] = new TextBox { Text = values[i], ReadOnly = readOnly, Location = new Point(170, 12 + i * 30), Size = new Size(200, 23) };
                Controls.Add(boxes[i]);
            }
            int top = 12 + labels.Length * 30 + 10;
            btnOK = new Button { Text = Properties.Resources.Fenrozo_String_OK, Location = new Point(170, top), Size = new Size(95, 27) };
            btnOK.Click += new EventHandler(btnOK_Click);
            btnCancel = new Button { Text = Properties.Resources.Fenrozo_String_Cancel, Location = new Point(275, top), Size = new Size(95, 27) };
            btnCancel.DialogResult = DialogResult.Cancel;
            Controls.Add(btnOK);
            Controls.Add(btnCancel);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            AutoScroll = true;
            ClientSize = new Size(390, Math.Min(top + 40, 12 + 15 * 30 + 50));
        }

        /// <summary>
        /// Makes the row a drop-down list of items; its value is the index of the chosen item.
        /// </summary>
        public void SetChoices(int row, object[] items)
        {
            ComboBox box = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = boxes[row].Location, Size = boxes[row].Size };
            box.Items.AddRange(items);
            box.SelectedIndex = Math.Min(Convert.ToInt32(boxes[row].Text), items.Length - 1);
            Controls.Remove(boxes[row]);
            Controls.Add(box);
            boxes[row] = box;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            Values = new string[boxes.Length];
            for (int i = 0; i < boxes.Length; i++)
            {
                ComboBox box = boxes[i] as ComboBox;
                Values[i] = box != null ? box.SelectedIndex.ToString() : boxes[i].Text.Trim();
            }
            DialogResult = DialogResult.OK;
        }
    }
}
