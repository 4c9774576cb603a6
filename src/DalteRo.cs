/*
 * Edits a controller's UIParam display settings for four items, V, A, F and PSD: whether each is
 * shown and the start and end of its coordinate span. Every checkbox, text or scroll change is
 * written straight into UIParam and announced through ConfigShowItemEvent so subscribers can
 * redraw at once. LoadData snapshots the values it finds into the bak fields, and Cancel writes
 * those snapshots back. Confirm keeps the live values and, when the lock flag is set, saves a
 * pst.cfg beside the current data file. Both buttons and a user close only hide the form, so one
 * instance and its subscribers are reused.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace TorleRo
{
    public partial class DalteRo : Form
    {
        /// <summary>
        /// Shared state that every handler reads and writes; the form holds no copy of the settings
        /// apart from the bak snapshots.
        /// </summary>
        private CPSTController _controller;

        /// <summary>
        /// Show flags as they were at the last LoadData, restored by Cancel.
        /// </summary>
        private bool bakEnV;
        private bool bakEnA;
        private bool bakEnF;
        private bool bakEnPSD;

        /// <summary>
        /// Coordinate start and end as they were at the last LoadData; they are also the fallback
        /// when a text box holds text that does not parse.
        /// </summary>
        private float bakVLeft;
        private float bakVRight;

        private float bakALeft;
        private float bakARight;

        private float bakFLeft;
        private float bakFRight;

        private float bakPSDLeft;
        private float bakPSDRight;

        /// <summary>
        /// Base spans taken from UIParam in LoadData; the scroll handlers scale them by the scroll
        /// bar position.
        /// </summary>
        private float VRange;
        private float ARange;
        private float FRange;
        private float PSDRange;

        /// <summary>
        /// On a null controller or one without PstData, the form shows an error, disposes itself
        /// and returns before Show and LoadData run. Callers get back a disposed object in that
        /// case. Show comes first, so the form opens modeless and is then filled.
        /// </summary>
        public DalteRo(ref Object ctrl)
        {
            InitializeComponent();

            _controller = (CPSTController)ctrl;
            
            if (null == _controller || null == _controller.PstData)
            {
                MessageBox.Show(Properties.Resources.DalteRo_DalteRo_1, Properties.Resources.DalteRo_DalteRo_2, MessageBoxButtons.OK, MessageBoxIcon.Error);
                Dispose();
                return;
            }
            Show();

            LoadData();
        }

        /// <summary>
        /// The controller is replaced only by one that holds data.
        /// </summary>
        public void InitCtrl(ref Object ctrl)
        {
            // The form's controls and bak snapshots still reflect the previous controller until
            // LoadData runs again.
            if (null != ctrl && null != ((CPSTController)ctrl).PstData)
                _controller = (CPSTController)ctrl;
        }

        /// <summary>
        /// The scroll bars are reset to 100, the middle of 5..200, which the scroll handlers map to
        /// a factor of 1.0.
        /// </summary>
        public void LoadData()
        {
            hsbA.Minimum = 5;
            hsbA.Maximum = 200;
            hsbA.Value = 100;

            hsbV.Minimum = 5;
            hsbV.Maximum = 200;
            hsbV.Value = 100;

            hsbF.Minimum = 5;
            hsbF.Maximum = 200;
            hsbF.Value = 100;

            hsbPSD.Minimum = 5;
            hsbPSD.Maximum = 200;
            hsbPSD.Value = 100;

            // Setting Checked raises CheckedChanged only if the value changes, and that handler
            // already writes UIParam and raises the event.
            cbEnableV.Checked = _controller.UIParam.ShowVH;
            bakEnV = _controller.UIParam.ShowVH;

            cbEnableA.Checked = _controller.UIParam.ShowAH;
            bakEnA = _controller.UIParam.ShowAH;

            cbEnableF.Checked = _controller.UIParam.ShowFH;
            bakEnF = _controller.UIParam.ShowFH;

            cbEnablePSD.Checked = _controller.UIParam.ShowPSDH;
            bakEnPSD = _controller.UIParam.ShowPSDH;

            // The bak fields are set before the text boxes so that a TextChanged fired by the
            // assignment below falls back to the right value. If the text changes, TextChanged
            // writes the parsed text back into UIParam. A and later items use F0, so a stored 12.6
            // shows as "13" and UIParam becomes 13 while bakALeft stays 12.6.
            bakVLeft = _controller.UIParam.VHCoordinateStart;
            bakVRight = _controller.UIParam.VHCoordinateEnd;

            VRange = _controller.UIParam.VHCoordinatRange;
            tbVStart.Text = string.Format("{0:F2}", bakVLeft);
            tbVEnd.Text = string.Format("{0:F2}", bakVRight);

            bakALeft = _controller.UIParam.AHCoordinateStart;
            bakARight = _controller.UIParam.AHCoordinateEnd;

            ARange = _controller.UIParam.AHCoordinateRange;
            tbAStart.Text = string.Format("{0:F0}", bakALeft);
            tbAEnd.Text = string.Format("{0:F0}", bakARight);

            bakFLeft = _controller.UIParam.FHCoordinateStart;
            bakFRight = _controller.UIParam.FHCoordinateEnd;

            FRange = _controller.UIParam.FHCoordinatRange;
            tbFStart.Text = string.Format("{0:F0}", bakFLeft);
            tbFEnd.Text = string.Format("{0:F0}", bakFRight);

            bakPSDLeft = _controller.UIParam.PSDHCoordinateStart;
            bakPSDRight = _controller.UIParam.PSDHCoordinateEnd;

            PSDRange = _controller.UIParam.PSDHCoordinatRange;
            tbPSDStart.Text = string.Format("{0:F0}", bakPSDLeft);
            tbPSDEnd.Text = string.Format("{0:F0}", bakPSDRight);

            cbEnableLock.Checked = _controller.UIParam.cfgLock;

            // Called directly because the Checked assignments above fire no event when the value
            // is unchanged. These calls make the scroll bars, cbSet boxes and text boxes match the
            // show flags in every case, and they raise ConfigShowItemEvent once per item.
            cbEnableV_CheckedChanged(null, null);
            cbEnableA_CheckedChanged(null, null);
            cbEnableF_CheckedChanged(null, null);
            cbEnablePSD_CheckedChanged(null, null);

            tbVStart.Enabled = cbSetV.Checked && cbEnableV.Checked;
            tbVEnd.Enabled = cbSetV.Checked && cbEnableV.Checked;
            tbAStart.Enabled = cbSetA.Checked && cbEnableA.Checked;
            tbAEnd.Enabled = cbSetA.Checked && cbEnableA.Checked;
            tbFStart.Enabled = cbSetF.Checked && cbEnableF.Checked;
            tbFEnd.Enabled = cbSetF.Checked && cbEnableF.Checked;
            tbPSDStart.Enabled = cbSetPSD.Checked && cbEnablePSD.Checked;
            tbPSDEnd.Enabled = cbSetPSD.Checked && cbEnablePSD.Checked;

            // A PsdUnit of 0 selects the per-metre unit label; any other value selects
            // per-centimetre.
            if (0 == _controller.PrjCfg.SampleInfo.PsdUnit)
                label10.Text = "μs²/m";
            else
                label10.Text = "μs²/cm";
        }

        private void btnConfirm_Click(object sender, EventArgs e)
        {
            // Values were already applied live, so Confirm only persists them. It does so only
            // when the lock flag is set, into pst.cfg in the directory of PstData.CurFileName.
            if(_controller.UIParam.cfgLock)
            {
                string filepath = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(_controller.PstData.CurFileName), "pst.cfg");
                _controller.SaveLocalCfg(filepath);
            }
            Hide();
        }

        /// <summary>
        /// Restores the show flags and coordinates snapshotted by LoadData, then raises the event
        /// once so subscribers redraw with them. It does not reset the form's controls or the lock
        /// flag.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            _controller.UIParam.ShowVH = bakEnV;
            _controller.UIParam.VHCoordinateStart = bakVLeft;
            _controller.UIParam.VHCoordinateEnd = bakVRight;


            _controller.UIParam.ShowAH = bakEnA;
            _controller.UIParam.AHCoordinateStart = bakALeft;
            _controller.UIParam.AHCoordinateEnd = bakARight;

            _controller.UIParam.ShowFH = bakEnF;
            _controller.UIParam.FHCoordinateStart = bakFLeft;
            _controller.UIParam.FHCoordinateEnd = bakFRight;

            _controller.UIParam.ShowPSDH = bakEnPSD;
            _controller.UIParam.PSDHCoordinateStart = bakPSDLeft;
            _controller.UIParam.PSDHCoordinateEnd = bakPSDRight;

            ConfigShowItemEvent?.Invoke(this, new ConfigShowItemEventArgs());

            Hide();
        }

        /// <summary>
        /// The show checkbox gates its item: the scroll bar and cbSetV follow it, and the text
        /// boxes are editable only when both it and cbSetV are checked. The same pattern holds for
        /// A, F and PSD below.
        /// </summary>
        private void cbEnableV_CheckedChanged(object sender, EventArgs e)
        {
            var status = cbEnableV.Checked;
            hsbV.Enabled = status;
            cbSetV.Enabled = status;
            tbVStart.Enabled = cbSetV.Checked && status;
            tbVEnd.Enabled = cbSetV.Checked && status;

            _controller.UIParam.ShowVH = status;

            ConfigShowItemEvent?.Invoke(this, new ConfigShowItemEventArgs());
        }

        private void cbEnableA_CheckedChanged(object sender, EventArgs e)
        {
            var status = cbEnableA.Checked;
            hsbA.Enabled = status;
            cbSetA.Enabled = status;
            tbAStart.Enabled = cbSetA.Checked && status;
            tbAEnd.Enabled = cbSetA.Checked && status;

            _controller.UIParam.ShowAH = status;

            ConfigShowItemEvent?.Invoke(this, new ConfigShowItemEventArgs());
        }

        private void cbEnableF_CheckedChanged(object sender, EventArgs e)
        {
            var status = cbEnableF.Checked;
            hsbF.Enabled = status;
            cbSetF.Enabled = status;
            tbFStart.Enabled = cbSetF.Checked && status;
            tbFEnd.Enabled = cbSetF.Checked && status;

            _controller.UIParam.ShowFH = status;

            ConfigShowItemEvent?.Invoke(this, new ConfigShowItemEventArgs());
        }

        private void cbEnablePSD_CheckedChanged(object sender, EventArgs e)
        {
            var status = cbEnablePSD.Checked;
            hsbPSD.Enabled = status;
            cbSetPSD.Enabled = status;
            tbPSDStart.Enabled = cbSetPSD.Checked && status;
            tbPSDEnd.Enabled = cbSetPSD.Checked && status;

            _controller.UIParam.ShowPSDH = status;

            ConfigShowItemEvent?.Invoke(this, new ConfigShowItemEventArgs());
        }

        /// <summary>
        /// Fires on every keystroke. Text that does not parse, such as an empty box, writes the
        /// LoadData snapshot instead, so a cleared field shows the original start. The A, F and PSD
        /// text handlers work the same way.
        /// </summary>
        private void tbVStart_TextChanged(object sender, EventArgs e)
        {
            float value = 0f;
            if (false == float.TryParse(tbVStart.Text, out value))
                value = bakVLeft;
            _controller.UIParam.VHCoordinateStart = value;

            ConfigShowItemEvent?.Invoke(this, new ConfigShowItemEventArgs());
        }

        private void tbVEnd_TextChanged(object sender, EventArgs e)
        {
            float value = 0f;
            if (false == float.TryParse(tbVEnd.Text, out value))
                value = bakVRight;
            _controller.UIParam.VHCoordinateEnd = value;

            ConfigShowItemEvent?.Invoke(this, new ConfigShowItemEventArgs());
        }

        private void tbAStart_TextChanged(object sender, EventArgs e)
        {
            float value = 0f;
            if (false == float.TryParse(tbAStart.Text, out value))
                value = bakALeft;
            _controller.UIParam.AHCoordinateStart = value;

            ConfigShowItemEvent?.Invoke(this, new ConfigShowItemEventArgs());
        }

        /// <summary>
        /// The user closing it while visible is turned into a hide, so the same instance and its
        /// subscribers stay alive for reuse; any other close goes ahead.
        /// </summary>
        private void DalteRo_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (Visible && e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Hide();
            }
        }

        /// <summary>
        /// Only stores the flag; it raises no event, and the flag is read when Confirm is pressed.
        /// </summary>
        private void cbEnableLock_CheckedChanged(object sender, EventArgs e)
        {
            var status = cbEnableLock.Checked;
            _controller.UIParam.cfgLock = status;
        }

        private void tbAEnd_TextChanged(object sender, EventArgs e)
        {
            float value = 0f;
            if (false == float.TryParse(tbAEnd.Text, out value))
                value = bakARight;
            _controller.UIParam.AHCoordinateEnd = value;

            ConfigShowItemEvent?.Invoke(this, new ConfigShowItemEventArgs());
        }

        private void tbFStart_TextChanged(object sender, EventArgs e)
        {
            float value = 0f;
            if (false == float.TryParse(tbFStart.Text, out value))
                value = bakFLeft;
            _controller.UIParam.FHCoordinateStart = value;

            ConfigShowItemEvent?.Invoke(this, new ConfigShowItemEventArgs());
        }

        private void tbFEnd_TextChanged(object sender, EventArgs e)
        {
            float value = 0f;
            if (false == float.TryParse(tbFEnd.Text, out value))
                value = bakFRight;
            _controller.UIParam.FHCoordinateEnd = value;

            ConfigShowItemEvent?.Invoke(this, new ConfigShowItemEventArgs());
        }

        /// <summary>
        /// Raised after each change to a show flag or coordinate, and once on Cancel. The args
        /// carry no data, so subscribers must read the controller's UIParam.
        /// </summary>
        public event ConfigShowItemEventHandler ConfigShowItemEvent;

        private void tbPSDStart_TextChanged(object sender, EventArgs e)
        {
            float value = 0f;
            if (false == float.TryParse(tbPSDStart.Text, out value))
                value = bakPSDLeft;
            _controller.UIParam.PSDHCoordinateStart = value;

            ConfigShowItemEvent?.Invoke(this, new ConfigShowItemEventArgs());
        }

        private void tbPSDEnd_TextChanged(object sender, EventArgs e)
        {
            float value = 0f;
            if (false == float.TryParse(tbPSDEnd.Text, out value))
                value = bakPSDRight;
            _controller.UIParam.PSDHCoordinateEnd = value;

            ConfigShowItemEvent?.Invoke(this, new ConfigShowItemEventArgs());
        }

        /// <summary>
        /// The user can toggle cbSetV only while cbEnableV is checked, because that handler
        /// disables cbSetV otherwise. So this handler looks at cbSetV alone.
        /// </summary>
        private void cbSetV_CheckedChanged(object sender, EventArgs e)
        {
            tbVStart.Enabled = cbSetV.Checked;
            tbVEnd.Enabled = cbSetV.Checked;
        }

        private void cbSetA_CheckedChanged(object sender, EventArgs e)
        {
            tbAStart.Enabled = cbSetA.Checked;
            tbAEnd.Enabled = cbSetA.Checked;
        }

        private void cbSetF_CheckedChanged(object sender, EventArgs e)
        {
            tbFStart.Enabled = cbSetF.Checked;
            tbFEnd.Enabled = cbSetF.Checked;
        }

        private void cbSetPSD_CheckedChanged(object sender, EventArgs e)
        {
            tbPSDStart.Enabled = cbSetPSD.Checked;
            tbPSDEnd.Enabled = cbSetPSD.Checked;
        }

        /// <summary>
        /// Maximum / 2 is integer division, 200 / 2 = 100, so the factor is Value / 100, between
        /// 0.05 and at most 2.0. For example, VRange 10 with Value 150 gives 15. The end is moved
        /// when start &lt; end, otherwise the start is moved. Setting the text box fires its
        /// TextChanged, which writes the F2-rounded value back and raises ConfigShowItemEvent.
        /// </summary>
        private void hsbV_Scroll(object sender, ScrollEventArgs e)
        {
            if (_controller.UIParam.VHCoordinateStart < _controller.UIParam.VHCoordinateEnd)
            {
                _controller.UIParam.VHCoordinateEnd = VRange * (Convert.ToSingle(hsbV.Value) / Convert.ToSingle(hsbV.Maximum / 2));
                tbVEnd.Text = string.Format("{0:F2}", _controller.UIParam.VHCoordinateEnd);
            }
            else
            {
                _controller.UIParam.VHCoordinateStart = VRange * (Convert.ToSingle(hsbV.Value) / Convert.ToSingle(hsbV.Maximum / 2));
                tbVStart.Text = string.Format("{0:F2}", _controller.UIParam.VHCoordinateStart);
            }
        }

        /// <summary>
        /// Same scaling as hsbV_Scroll. The text is written with F2 here, while LoadData writes
        /// this item with F0.
        /// </summary>
        private void hsbA_Scroll(object sender, ScrollEventArgs e)
        {
            if (_controller.UIParam.AHCoordinateStart < _controller.UIParam.AHCoordinateEnd)
            {
                _controller.UIParam.AHCoordinateEnd = ARange * (Convert.ToSingle(hsbA.Value) / Convert.ToSingle(hsbA.Maximum / 2));
                tbAEnd.Text = string.Format("{0:F2}", _controller.UIParam.AHCoordinateEnd);
            }
            else
            {
                _controller.UIParam.AHCoordinateStart = ARange * (Convert.ToSingle(hsbA.Value) / Convert.ToSingle(hsbA.Maximum / 2));
                tbAStart.Text = string.Format("{0:F2}", _controller.UIParam.AHCoordinateStart);
            }
        }

        private void hsbF_Scroll(object sender, ScrollEventArgs e)
        {
            if (_controller.UIParam.FHCoordinateStart < _controller.UIParam.FHCoordinateEnd)
            {
                _controller.UIParam.FHCoordinateEnd = FRange * (Convert.ToSingle(hsbF.Value) / Convert.ToSingle(hsbF.Maximum / 2));
                tbFEnd.Text = string.Format("{0:F2}", _controller.UIParam.FHCoordinateEnd);
            }
            else
            {
                _controller.UIParam.FHCoordinateStart = FRange * (Convert.ToSingle(hsbF.Value) / Convert.ToSingle(hsbF.Maximum / 2));
                tbFStart.Text = string.Format("{0:F2}", _controller.UIParam.FHCoordinateStart);
            }
        }

        private void hsbPSD_Scroll(object sender, ScrollEventArgs e)
        {
            if (_controller.UIParam.PSDHCoordinateStart < _controller.UIParam.PSDHCoordinateEnd)
            {
                _controller.UIParam.PSDHCoordinateEnd = PSDRange * (Convert.ToSingle(hsbPSD.Value) / Convert.ToSingle(hsbPSD.Maximum / 2));
                tbPSDEnd.Text = string.Format("{0:F2}", _controller.UIParam.PSDHCoordinateEnd);
            }
            else
            {
                _controller.UIParam.PSDHCoordinateStart = PSDRange * (Convert.ToSingle(hsbPSD.Value) / Convert.ToSingle(hsbPSD.Maximum / 2));
                tbPSDStart.Text = string.Format("{0:F2}", _controller.UIParam.PSDHCoordinateStart);
            }
        }
    }

    /// <summary>
    /// Carries no payload; it only signals that UIParam changed.
    /// </summary>
    public class ConfigShowItemEventArgs : EventArgs
    {
        public ConfigShowItemEventArgs()
        {
        }
    }

    public delegate void ConfigShowItemEventHandler(object sender, ConfigShowItemEventArgs e);
}
