using System;
using System.Drawing;
using System.Windows.Forms;

namespace TorleRo
{
    /// <summary>
    /// Requests the wave views send to the main window (GarneNix.Main_RequestHandle) from their
    /// right-click menus.
    /// </summary>
    public enum EActionCode
    {
        eCopy,
        ePaste,
        ePasteAll,
        eInsert,
        eInsertAll,
        eDel,
        eDelWithoutUp,
        eDelAll,
        eDelAllWithoutUp,
        eClear,
        eAmpEnlarge,
        eAmpShrink,
        eSpaceWidden,
        eSpaceNarrow,
        ePicView,
        eTableView,
        eJudgeCurPoint,
        eJudgeCurSect,
        eJudgeAllSect,
        eJuegeUpdateAll,
        eReverseAllWaves,
        eReverseOneWave,
        eRefresh
    }

    /// <summary>
    /// View types of UIParam.ViewType (the main window's showMode) the views test by name.
    /// </summary>
    public enum EWaveMenuType
    {
        eMulPileWave = 4
    }

    public class CtrlMouseMoveEventArgs : EventArgs
    {
        /// <summary>
        /// The point under the cursor; null when there is none.
        /// </summary>
        public AnaInfo EvtInfo;

        public CtrlMouseMoveEventArgs(AnaInfo info)
        {
            EvtInfo = info;
        }
    }

    public class CtrlMouseWheelEventArgs : EventArgs
    {
        /// <summary>
        /// -1 for a wheel turned up, +1 for down.
        /// </summary>
        public int Wheel;

        public CtrlMouseWheelEventArgs(int wheel)
        {
            Wheel = wheel;
        }
    }

    public class CtrlWndNotifyEventArgs : EventArgs
    {
    }

    public class SubControlRequestEventArgs : EventArgs
    {
        public EActionCode actionCode;

        public SubControlRequestEventArgs()
        {
        }

        public SubControlRequestEventArgs(EActionCode a)
        {
            actionCode = a;
        }
    }

    public delegate void CtrlClickEventHandler(object sender, EventArgs e);

    public delegate void PotClickEventHandler(object sender, EventArgs e);

    public delegate void CtrlMouseMoveEventHandler(object sender, CtrlMouseMoveEventArgs e);

    public delegate void CtrlMouseWheelEventHandler(object sender, CtrlMouseWheelEventArgs e);

    public delegate void CtrlWndNotifyEventHandler(object sender, CtrlWndNotifyEventArgs e);

    public delegate void SubControlRequestEventHandler(object sender, SubControlRequestEventArgs e);

    /// <summary>
    /// The parts the wave views build themselves from.
    /// </summary>
    internal static class PSTWaveCtrl
    {
        /// <summary>
        /// A picture box docked in owner and painted by paint, as PSTPileDefect draws.
        /// </summary>
        internal static PictureBox AddPicture(Control owner, string name, DockStyle dock, PaintEventHandler paint)
        {
            PictureBox box = new PictureBox { BackColor = SystemColors.ControlLightLight, Dock = dock, Name = name, TabStop = false };
            box.Paint += paint;
            owner.Controls.Add(box);
            return box;
        }

        /// <summary>
        /// A right-click menu whose items pass their action code to request; the text "-" is a
        /// separator.
        /// </summary>
        internal static ContextMenuStrip Build(Action<EActionCode> request, params (string text, EActionCode code)[] items)
        {
            ContextMenuStrip menu = new ContextMenuStrip();
            foreach (var item in items)
            {
                if (item.text == "-")
                {
                    menu.Items.Add(new ToolStripSeparator());
                }
                else
                {
                    menu.Items.Add(item.text, null, (s, e) => request(item.code));
                }
            }
            return menu;
        }
    }
}
