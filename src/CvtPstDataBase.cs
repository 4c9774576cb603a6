using System.Xml;

namespace TorleRo
{
    /// <summary>
    /// Base of the data-format converters: ReadData reads the source document into PstFileData,
    /// the Save methods write it in another format.
    /// </summary>
    public class CvtPstDataBase
    {
        public XmlDocument Xml;

        public CPstFileData PstFileData { get; set; }

        /// <summary>
        /// Path of the source file without its extension, the dot kept ("x."): the wave file of
        /// a PST source is FileName + "PSD".
        /// </summary>
        public string FileName;

        /// <summary>
        /// A source that needs no conversion reads nothing.
        /// </summary>
        public virtual bool ReadData()
        {
            return false;
        }

        public virtual void SaveToPss()
        {
        }

        /// <summary>
        /// Writes PstFileData in the PST1S layout that Pst1sOpr reads.
        /// </summary>
        public virtual void SaveToPst1s(string filename)
        {
            XmlDocument doc = OprParam.NewDoc();
            XmlElement root = OprParam.Add(doc, "pst1s");
            OprParam.AddPssCfg(root, PstFileData.PstCfg, PstFileData.SectData);
            XmlElement sects = OprParam.Add(root, "sects");
            foreach (CPstSectData sect in PstFileData.SectData)
            {
                XmlElement s = OprParam.Add(sects, "sect");
                foreach (CPstPointData p in sect.Points)
                {
                    OprParam.Add(s, "p").InnerText = OprParam.PointText(p);
                }
            }
            doc.Save(filename);
        }
    }
}
