/*
 * A dialog that sets each section's average velocity by shifting its time amend in whole samples.
 * The constructor copies every section's data, pipe spacing and current average velocity from the
 * controller, then builds a name label and an editable text box for each section. OK saves the
 * controller state, then searches each section for the sample shift whose recomputed average is
 * closest to the typed value. It adjusts TimeAmend by that shift times SampleInterval and calls
 * ModifyWave with the amends from before this pass.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using TorleRo.Algorithm;

namespace TorleRo
{
    public class FENROZOFrmVelocityAmend : Form
    {
        private CPSTController _controller;

        private Label[] sectsLabel;

        private List<CPstSectData> sectList;
        private List<float> sectSpaceList;
        private List<float> sectVelAverage;

        private TextBox[] txtVelocityAmends;

        private Button btnNo;
        private Button btnOK;
        private Panel panelVelocityAmend;
        private IContainer components = null;

        public FENROZOFrmVelocityAmend(ref object Controller)
        {
            InitializeComponent();
            _controller = (CPSTController) Controller;
            Point startPoint = new Point(30, 13);
            Point txtPoint = new Point(130, startPoint.Y);
            int Padding = 30;
            Label headlabel = new Label();
            headlabel.Name = "headlabel";
            headlabel.Location = new Point(startPoint.X, startPoint.Y);
            headlabel.Text = Properties.Resources.FENROZOFrmVelocityAmend_FENROZOFrmVelocityAmend_1;

            Label timeAmend = new Label();
            timeAmend.Name = "timeAmend";
            timeAmend.Location = new Point(txtPoint.X, txtPoint.Y);
            timeAmend.Text = Properties.Resources.FENROZOFrmVelocityAmend_FENROZOFrmVelocityAmend_2;
            timeAmend.Width *= 2;

            Controls.Add(headlabel);
            Controls.Add(timeAmend);
            int count = 0;
            sectList = new List<CPstSectData>();
            sectSpaceList = new List<float>();
            sectVelAverage = new List<float>();

            for (int i = 0; i < _controller.ListSectData.Count; i++)
            {
                count++;
                sectList.Add(_controller.ListSectData[i]);
                sectSpaceList.Add(_controller.ListSectInfo[i].PipeSpacing);
                // LINQ Average throws on an empty sequence, so each section needs at least one V
                // value.
                sectVelAverage.Add(_controller.PstData.GetVData(i).Average());
            }

            sectsLabel = new Label[count];
            txtVelocityAmends = new TextBox[count];

            for (int i = 0; i < count; i++)
            {
                sectsLabel[i] = new Label();
                sectsLabel[i].Name = "label" + i;
                sectsLabel[i].Location = new Point(startPoint.X, startPoint.Y + i * Padding);
                sectsLabel[i].Text = _controller.GetSectName(i);
                panelVelocityAmend.Controls.Add(sectsLabel[i]);


                txtVelocityAmends[i] = new TextBox();
                txtVelocityAmends[i].Name = "txtTimeAmend" + i;
                txtVelocityAmends[i].Location = new Point(txtPoint.X, txtPoint.Y + i * Padding);
                txtVelocityAmends[i].Text = string.Format("{0:F3}", sectVelAverage[i]);
                panelVelocityAmend.Controls.Add(txtVelocityAmends[i]);
            }

            // Past ten sections, the panel height is capped at eight rows and the buttons sit at
            // row ten. For three sections, the buttons go to Y = 13 + 4·30 + 10 = 143 and the
            // panel height is 13 + 2·30 + 23 = 96.
            if (count > 10)
            {
                btnOK.Location = new Point(btnOK.Location.X, startPoint.Y + 10 * Padding);
                btnNo.Location = new Point(btnNo.Location.X, startPoint.Y + 10 * Padding);
                panelVelocityAmend.Height = startPoint.Y + 8 * Padding;
            }
            else
            {
                btnOK.Location = new Point(btnOK.Location.X, startPoint.Y + (count + 1) * Padding + 10);
                btnNo.Location = new Point(btnNo.Location.X, startPoint.Y + (count + 1) * Padding + 10);
                panelVelocityAmend.Height = startPoint.Y + (count - 1) * Padding + 23;
            }

            // The form is sized from the buttons' final position, so this must follow the layout
            // above.
            Height = btnOK.Bottom + 50;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                // The state is saved before TimeAmend is changed.
                _controller.SaveOperate();

                List<float> vs = new List<float>();

                for (int i = 0; i < sectsLabel.Length; i++)
                {
                    float vel = 0;
                    // When parsing fails, vel is 0, and the search then aims for an average of 0.
                    float.TryParse(txtVelocityAmends[i].Text, out vel);
                    vs.Add(vel);
                }

                // This snapshot is taken before any section changes, because the loop below
                // updates TimeAmend in place.
                List<float> oldTimeAmend = new List<float>(_controller.TimeAmend);
                for (int i = 0; i < sectsLabel.Length; i++)
                {
                    int deta = 0;
                    float minGap = Math.Abs(calAvageV(sectList[i], deta) - vs[i]);
                    float tmpGap = 0;

                    // A typed value above the current average walks through negative shifts and
                    // adds time. A lower value walks through positive shifts and subtracts time.
                    // Each step is taken while the new gap is no larger than the best so far, so
                    // ties keep moving. Example: gaps of 0.4, 0.2 and 0.3 stop at deta = 1.
                    if (sectVelAverage[i] < vs[i])
                    {
                        while (minGap >= (tmpGap = Math.Abs(calAvageV(sectList[i], -deta - 1) - vs[i])))
                        {
                            deta++;
                            minGap = tmpGap;
                        }

                        _controller.TimeAmend[i] += deta * _controller.SampleInterval;
                    }
                    else
                    {
                        while (minGap >= (tmpGap = Math.Abs(calAvageV(sectList[i], deta + 1) - vs[i])))
                        {
                            deta++;
                            minGap = tmpGap;
                        }

                        _controller.TimeAmend[i] -= deta * _controller.SampleInterval;
                    }
                }


                _controller.ModifyWave(oldTimeAmend);

                DialogResult = DialogResult.OK;
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message);
            }
        }

        private void btnNo_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// This recomputes the section's average velocity with every point evaluated at the given
        /// sample shift. It throws if the section has no points.
        /// </summary>
        private float calAvageV(CPstSectData sectData, int deta)
        {
            List<float> vSects = new List<float>();
            for (int i = 0; i < sectData.Points.Count; i++)
            {
                float vSect = CPSTAlgorithm.getV(sectData.Points, i, deta);
                vSects.Add(vSect);
            }

            return vSects.Average();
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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FENROZOFrmVelocityAmend));
            btnNo = new Button();
            btnOK = new Button();
            panelVelocityAmend = new Panel();
            SuspendLayout();

            resources.ApplyResources(btnNo, "btnNo");
            btnNo.DialogResult = DialogResult.Cancel;
            btnNo.Name = "btnNo";
            btnNo.UseVisualStyleBackColor = true;
            btnNo.Click += new EventHandler(btnNo_Click);

            resources.ApplyResources(btnOK, "btnOK");
            btnOK.Name = "btnOK";
            btnOK.UseVisualStyleBackColor = true;
            btnOK.Click += new EventHandler(btnOK_Click);

            resources.ApplyResources(panelVelocityAmend, "panelVelocityAmend");
            panelVelocityAmend.Name = "panelVelocityAmend";

            AcceptButton = btnOK;
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = btnNo;
            Controls.Add(panelVelocityAmend);
            Controls.Add(btnNo);
            Controls.Add(btnOK);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FENROZOFrmVelocityAmend";
            ShowIcon = false;
            ShowInTaskbar = false;
            ResumeLayout(false);
        }
    }
}
