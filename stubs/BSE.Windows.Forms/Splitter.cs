// Stand-in for the BSE.Windows.Forms library's splitter (not served by any registry): a WinForms
// Splitter that also takes the transparent back colour the designer gives it.
using System.Windows.Forms;

namespace BSE.Windows.Forms
{
    public class Splitter : System.Windows.Forms.Splitter
    {
        public Splitter()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
        }
    }
}
