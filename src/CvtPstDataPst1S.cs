using System.Diagnostics.Eventing.Reader;
using System.Xml;
using BSE.Windows.Forms;

namespace TorleRo
{
    /// <summary>
    /// Class CvtPstDataPst1S.
    /// Implements the <see cref="TorleRo.CvtPstDataBase" />
    /// </summary>
    /// <seealso cref="TorleRo.CvtPstDataBase" />
    public class CvtPstDataPst1S : CvtPstDataBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CvtPstDataPst1S" /> class.
        /// </summary>
        /// <param name="xml">The XML.</param>
        public CvtPstDataPst1S(XmlDocument xml)
        {
            // The document is only kept; saving to PST1S and PSS has no effect for this class.
            this.Xml = xml;
        }

        /// <summary>
        /// Saves to PS t1s.
        /// </summary>
        /// <param name="filename">The filename.</param>
        public override void SaveToPst1s(string filename)
        {
        }

        /// <summary>
        /// Saves to PSS.
        /// </summary>
        public override void SaveToPss()
        {
        }
    }
}
