/*
 * Shows the current section's points as a read-only grid, one row per point, and turns mouse
 * selections into the controller's selected depths and current point. RepaintTable rebinds rows
 * built by GetRows and relabels them with SetHeaders, then selects the row of the controller's
 * current point. A mouse release writes SelectDepths and CurPointIdx back and raises
 * TableClickEvent. Context-menu choices are only forwarded as SubRequestEvent codes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using TorleRo.Algorithm;

namespace TorleRo
{
    /// <summary>
    /// The current section's points as a table (view mode 1), one BindPstPointData row per point;
    /// the rows selected with the mouse become the selected depths.
    /// </summary>
    public class PSTDataTable : UserControl
    {
        private CPSTController _controller;

        public event CtrlClickEventHandler TableClickEvent;
        public event SubControlRequestEventHandler SubRequestEvent;

        public PSTDataTable()
        {
            InitializeComponent();
            // Each menu choice forwards its action code through RaiseRequest; the table acts on
            // none of them itself.
            dataGridView1.ContextMenuStrip = PSTWaveCtrl.Build(RaiseRequest, ("复制", EActionCode.eCopy),
                ("粘贴", EActionCode.ePaste), ("全部粘贴", EActionCode.ePasteAll), ("插入", EActionCode.eInsert),
                ("全部插入", EActionCode.eInsertAll), ("删除", EActionCode.eDel),
                ("删除(深度不变)", EActionCode.eDelWithoutUp), ("全部删除", EActionCode.eDelAll),
                ("全部删除(深度不变)", EActionCode.eDelAllWithoutUp), ("清零", EActionCode.eClear), ("-", 0),
                ("波列图", EActionCode.ePicView));
        }

        /// <summary>
        /// A null controller is the no-file state: the table is emptied.
        /// </summary>
        public void Init(ref object ctrl)
        {
            _controller = (CPSTController)ctrl;
            RepaintTable(true);
        }

        /// <summary>
        /// Refills the rows from the data when reload, then selects the current point's row.
        /// </summary>
        public void RepaintTable(bool reload)
        {
            // No file, or a section number past the end, empties the grid.
            if (_controller?.PstData == null || _controller.CurSectNo >= _controller.ListSectData.Count)
            {
                dataGridView1.DataSource = null;
                return;
            }
            if (reload || dataGridView1.DataSource == null)
            {
                // Headers are set after binding, since the grid's columns are made from the bound
                // row type.
                dataGridView1.DataSource = GetRows(_controller, _controller.CurSectNo);
                SetHeaders();
            }
            int idx = PSTPointWave.CurIdx(_controller, _controller.CurSectNo);
            dataGridView1.ClearSelection();
            // The index is range-checked because the current point may not map to a row. The grid
            // scrolls only when the row is off screen and the grid is visible.
            if (idx >= 0 && idx < dataGridView1.Rows.Count)
            {
                dataGridView1.Rows[idx].Selected = true;
                if (dataGridView1.Visible && !dataGridView1.Rows[idx].Displayed)
                {
                    dataGridView1.FirstDisplayedScrollingRowIndex = idx;
                }
            }
        }

        /// <summary>
        /// One row per point of the section; the integrity class only where the views show it.
        /// </summary>
        internal static List<BindPstPointData> GetRows(CPSTController c, int sect)
        {
            List<CPstPointData> pts = c.ListSectData[sect].Points;
            // Grading every section's points is skipped when the class column is hidden.
            List<int> classes = c.UIParam.IsShowIntegrityCategoryIndex ? PSTAnalyserWave.IntegrityClasses(c) : new List<int>();
            List<BindPstPointData> rows = new List<BindPstPointData>();
            for (int i = 0; i < pts.Count; i++)
            {
                BindPstPointData row = pts[i];
                // Row numbers start at 1, while the grid's row index stays 0-based and matches the
                // point index.
                row.Idx = i + 1;
                row.Velocity = CPSTAlgorithm.getV(pts, i);
                row.Amplitude = CPSTAlgorithm.getAdB(pts, i);
                if (c.PrjCfg.SampleInfo.PsdUnit != 0)
                {
                    // μs²/cm is μs²/m divided by 100, since one metre is 100 cm. For example, 250
                    // μs²/m shows as 2.5.
                    row.Psd /= 100f;
                }
                // Points past the classified count, or all points when classes are hidden, get 0.
                row.I = i < classes.Count ? classes[i] : 0;
                rows.Add(row);
            }
            return rows;
        }

        private void SetHeaders()
        {
            string[] names = { "Idx", "Depth", "PipeDist", "FirstTime", "Velocity", "Amplitude", "Freq", "Psd", "I" };
            string[] texts =
            {
                "序号", "深度(m)", "测距(mm)", "声时(μs)", Properties.Resources.PSTDataTable_Init_Vs, "波幅(dB)", "频率(kHz)",
                _controller.PrjCfg.SampleInfo.PsdUnit == 0 ? "PSD(μs²/m)" : "PSD(μs²/cm)", "类别"
            };
            // An empty format leaves the column's default formatting; the column order matches
            // names and texts.
            string[] formats = { "", "F2", "F0", "F2", "F3", "F2", "F2", "F2", "" };
            for (int i = 0; i < names.Length; i++)
            {
                DataGridViewColumn col = dataGridView1.Columns[names[i]];
                if (col == null) continue;
                col.HeaderText = texts[i];
                col.DefaultCellStyle.Format = formats[i];
                // Sorting is off so that a row's index stays its point index, which
                // dataGridView1_MouseUp relies on.
                col.SortMode = DataGridViewColumnSortMode.NotSortable;
            }
            dataGridView1.Columns["I"].Visible = _controller.UIParam.IsShowIntegrityCategoryIndex;
        }

        private void RaiseRequest(EActionCode code)
        {
            SubRequestEvent?.Invoke(this, new SubControlRequestEventArgs(code));
        }

        private void dataGridView1_MouseUp(object sender, MouseEventArgs e)
        {
            if (_controller?.PstData == null || e.Button != MouseButtons.Left || dataGridView1.CurrentRow == null) return;
            List<CPstPointData> pts = _controller.ListSectData[_controller.CurSectNo].Points;
            // Only selected rows that still map to points are kept, in point order.
            List<int> rows = dataGridView1.SelectedRows.Cast<DataGridViewRow>().Select(r => r.Index).Where(i => i < pts.Count).OrderBy(i => i).ToList();
            if (rows.Count == 0) return;
            int cur = dataGridView1.CurrentRow.Index;
            _controller.SelectDepths.Clear();
            _controller.SelectDepths.AddRange(rows.Where(i => i != cur).Select(i => pts[i].DestDepth));
            // The current row's depth is added last, so the current point always ends the selected
            // depths, even when that row is not selected.
            _controller.SelectDepths.Add(pts[cur].DestDepth);
            _controller.CurPointIdx = cur;
            TableClickEvent?.Invoke(this, EventArgs.Empty);
        }

        #region 控件

        private DataGridView dataGridView1;

        private void InitializeComponent()
        {
            this.dataGridView1 = new DataGridView();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridView1.BackgroundColor = SystemColors.ControlLightLight;
            this.dataGridView1.Dock = DockStyle.Fill;
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.RowHeadersVisible = false;
            this.dataGridView1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.MouseUp += new MouseEventHandler(this.dataGridView1_MouseUp);
            this.Controls.Add(this.dataGridView1);
            this.Name = "PSTDataTable";
            this.Size = new Size(500, 400);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
