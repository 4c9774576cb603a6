// Stand-in for the Xceed DocX library (Xceed.Words.NET / Xceed.Document.NET): only the members TorleRo
// calls, writing .docx through NPOI XWPF. This file: creating and loading a document.
using System;
using System.IO;
using NPOI.XWPF.UserModel;
using Xceed.Document.NET;

namespace Xceed.Words.NET
{
    public class DocX : Xceed.Document.NET.Document, IDisposable
    {
        private Stream source;

        private DocX(XWPFDocument package, string fileName, Stream source)
            : base(package, fileName)
        {
            this.source = source;
        }

        /// <summary>
        /// A new empty A4 document that Save writes to filename.
        /// </summary>
        public static DocX Create(string filename, DocumentTypes documentType = DocumentTypes.Document)
        {
            var document = new DocX(new XWPFDocument(), filename, null);
            document.SetUpPage();
            return document;
        }

        /// <summary>
        /// Opens an existing .docx; the file itself is read at once and not kept open.
        /// </summary>
        public static DocX Load(string filename)
        {
            var source = new MemoryStream(File.ReadAllBytes(filename));
            return new DocX(new XWPFDocument(source), filename, source);
        }

        public void Dispose()
        {
            if (source != null)
            {
                source.Dispose();
                source = null;
            }
        }
    }
}
