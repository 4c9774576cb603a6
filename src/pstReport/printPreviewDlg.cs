/*
 * Customizes the print preview window. The constructor finds the ToolStrip inside the base
 * PrintPreviewDialog and inserts previous and next page buttons. It then walks every item to set
 * sizes, fonts and icons by item name and to hide the three, four and six page views. The added
 * buttons move PrintPreviewControl.StartPage by one page. tsButton is a toolbar button that draws
 * a border in a color that can be set.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace TorleRo.pstReport
{
    class tsButton : ToolStripButton
    {
        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics gg = e.Graphics;
            using (Pen borderPen = new Pen(borderColor))
            {
                // The border is drawn after the normal paint so it lies on top, inset 3 pixels at
                // top and bottom.
                gg.DrawRectangle(borderPen, 0, 3, Width - 1, Height - 6);
            }
        }

        private Color borderColor = Color.Gray;
        public Color BorderColor
        {
            set
            {
                borderColor = value;
                // Invalidate repaints the button, so a new color shows at once.
                Invalidate();
            }
            get { return this.borderColor; }
        }
    }

    public class printPreviewDlg : PrintPreviewDialog
    {
        public printPreviewDlg()
        {
            this.ShowIcon = false;
            foreach (Control c in this.Controls)
            {
                // This is an exact type match, so a class derived from ToolStrip would not be
                // changed.
                if (c.GetType() == typeof(ToolStrip))
                {
                    ToolStrip tools = c as ToolStrip;
                    ToolStripButton btn = CreatePrintsetButton("上一页", "pageUp");
                    btn.Click += new EventHandler(pageUp_Click);
                    // Insert needs the strip to hold at least 9 items; the next page button then
                    // goes right after the previous page button, at 10.
                    tools.Items.Insert(9, btn);
                    btn = CreatePrintsetButton("下一页", "pageDown");
                    btn.Click += new EventHandler(pageDown_Click);
                    tools.Items.Insert(10, btn);
                    tools.Height = 40;
                    // The loop runs after the inserts, so the two new buttons get the same size,
                    // display style and image handling as the built-in ones.
                    for (int i = 0; i < tools.Items.Count; i++)
                    {
                        ToolStripItem item = tools.Items[i];
                        // This is also an exact type check, so items of any other or derived type
                        // skip this block; the zoom branch below sets the same display settings
                        // itself.
                        if (item.GetType() == typeof(ToolStripButton))
                        {
                            item.AutoSize = true;
                            item.Visible = true;
                            item.Width = 36; item.Height = 36;
                            item.ImageScaling = ToolStripItemImageScaling.None;
                            item.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
                        }
                        // Items with an empty name get a 20 point font from the resource family
                        // and skip the name checks.
                        if (item.Name == "")
                        {
                            item.Font = new Font(TorleRo.Properties.Resources.Fenrozo_Font_0, 20);
                            continue;
                        }
                        else if (item.Name == "printToolStripButton")
                        {
                            item.Image = Properties.Resources.打印图标;
                        }
                        else if (item.Name == "zoomToolStripSplitButton")
                        {
                            item.Image = Properties.Resources.页面缩放;
                            item.AutoSize = true;
                            item.Visible = true;
                            item.ImageScaling = ToolStripItemImageScaling.None;
                            item.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
                        }
                        else if (item.Name == "closeToolStripButton")
                        {
                            item.Image = TorleRo.Properties.Resources.关闭;
                        }
                        else if (item.Name == "separatorToolStripSeparator")
                        {
                        }
                        else if (item.Name == "onepageToolStripButton")
                        {
                            item.Image = TorleRo.Properties.Resources.单页副本;
                        }
                        else if (item.Name == "twopagesToolStripButton")
                        {
                            item.Image = TorleRo.Properties.Resources.双面缩放;
                        }
                        else if (item.Name == "threepagesToolStripButton")
                        {
                            // The three, four and six page view buttons are hidden, which leaves
                            // the one and two page views.
                            item.Visible = false;
                        }
                        else if (item.Name == "fourpagesToolStripButton")
                        {
                            item.Visible = false;
                        }
                        else if (item.Name == "sixpagesToolStripButton")
                        {
                            item.Visible = false;
                        }
                        else if (item.Name == "pageUp")
                        {
                            item.Image = TorleRo.Properties.Resources.上一页;
                        }
                        else if (item.Name == "pageDown")
                        {
                            item.Image = TorleRo.Properties.Resources.下一页;
                        }
                    }
                }
            }
        }

        private ToolStripButton CreatePrintsetButton(string text, string name)
        {
            ToolStripButton button = new ToolStripButton();
            // This is text-only here, but the constructor loop switches these buttons to image and
            // text and gives them images.
            button.DisplayStyle = ToolStripItemDisplayStyle.Text;
            button.ImageTransparentColor = System.Drawing.Color.Magenta;
            button.Name = name;
            button.Margin = new System.Windows.Forms.Padding(1, 1, 0, 2);
            // The constructor loop later sets width and height to 36.
            button.Size = new System.Drawing.Size(50, 50);
            button.Text = text;
            return button;
        }

        private void pageUp_Click(object sender, EventArgs e)
        {
            // Stops at the first page instead of going below 0.
            int page = this.PrintPreviewControl.StartPage - 1;
            if (page < 0)
            {
                this.PrintPreviewControl.StartPage = 0;
            }
            else
            {
                this.PrintPreviewControl.StartPage = page;
            }
        }

        private void pageDown_Click(object sender, EventArgs e)
        {
            // No upper bound is checked here.
            int page = this.PrintPreviewControl.StartPage + 1;
            this.PrintPreviewControl.StartPage = page;
        }
    }
}
