/*
 * Declares the delegate type for handlers receiving MidControlRequestEventArgs from a sender.
 */
using System.Resources;
using TorleRo.Properties;
using NPOI.XWPF.UserModel;
using NPOI.SS.UserModel;

namespace TorleRo.pstWave
{
    public delegate void MidControlRequestEventHandler(object sender, MidControlRequestEventArgs e);
}
