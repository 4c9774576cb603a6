using System.IO;
using System.Xml;

namespace TorleRo
{
    /// <summary>
    /// One loaded test file and the reader that loaded it.
    /// </summary>
    public partial class CPSTData
    {
        public CPstFileData PstFileData;
        public string CurFileName;
        /// <summary>
        /// The reader of the file; saving goes through its SaveFile/SaveAsFile.
        /// </summary>
        public IDataOpr DataOpr;

        /// <summary>
        /// Picks the reader by the root element: pss, pst1s, or pst (a .PST file with its .PSD
        /// waves, any other name with its .PSR waves). A file that cannot be read throws the
        /// reader's exception (a root no reader knows: InvalidDataException), so no object with
        /// half-read data is ever made.
        /// </summary>
        public CPSTData(string fileName)
        {
            CurFileName = fileName;
            XmlDocument xml = new XmlDocument();
            xml.Load(fileName);
            switch (xml.DocumentElement.Name)
            {
                case "pss":
                    DataOpr = new PssOpr(xml);
                    break;
                case "pst1s":
                    DataOpr = new Pst1sOpr(xml);
                    break;
                case "pst":
                    bool pst = string.Equals(Path.GetExtension(fileName), ConstantVal.SuffixPst, System.StringComparison.OrdinalIgnoreCase);
                    DataOpr = pst ? new PstOpr(xml) : (IDataOpr)new PstPssOpr(xml);
                    break;
                default:
                    throw new InvalidDataException(fileName);
            }
            CPstFileData data = new CPstFileData();
            data.CurFileName = fileName;
            data.CurFilePath = Path.ChangeExtension(fileName, null);
            DataOpr.ReadData(data);
            PstFileData = data;
            CalAllStandard();
        }
    }
}
