using System.Xml;

namespace TorleRo
{
    /// <summary>
    /// Class CvtPstDataPss.
    /// Implements the <see cref="TorleRo.CvtPstDataBase" />
    /// </summary>
    /// <seealso cref="TorleRo.CvtPstDataBase" />
    public class CvtPstDataPss : CvtPstDataBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CvtPstDataPss"/> class.
        /// </summary>
        /// <param name="xml">The XML.</param>
        public CvtPstDataPss(XmlDocument xml)
        {
            // The document is only kept; both save overrides in this class have no effect.
            this.Xml = xml;
        }

        /// <summary>
        /// Saves to PST1s.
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
