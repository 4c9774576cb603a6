using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace TorleRo
{
    /// <summary>
    /// One row per value: a label and a text box, or a drop-down list where SetChoices gave the
    /// row its items. The Project menu's information, the delay, depth and critical-value tools,
    /// the filter, the merge and the options edit their values here.
    /// </summary>
    public class FENROZOFrmSetValues : Form
    {
        private Control[] boxes;

        public FENROZOFrmSetValues(string title, string[] labels, string[] values, bool readOnly = false)
        {
            boxes = new Control[labels.Length];
            for (int i = 0; i < labels.Length; i++)
            {
                Controls.Add(new Label { Text = labels[i], Location = new Point(12, 15 + i * 30), Size = new Size(200, 23) });
                boxes[i] = new TextBox { Text = values[i], ReadOnly = readOnly, Location = new Point(220, 12 + i * 30), Size = new Size(150, 23) };
                Controls.Add(boxes[i]);
            }
            FENROZODialog.Layout(this, title, 382, 12 + labels.Length * 30);
        }

        /// <summary>
        /// The texts as they stand (for a list, the chosen index); read after OK.
        /// </summary>
        public string[] Values
        {
            get { return boxes.Select(b => b is ComboBox ? ((ComboBox)b).SelectedIndex.ToString() : b.Text.Trim()).ToArray(); }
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
    }
}
