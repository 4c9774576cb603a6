// Stand-in for the Xceed DocX library (Xceed.Words.NET / Xceed.Document.NET): only the members TorleRo
// calls, writing .docx through NPOI XWPF. This file: the paragraph.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using NPOI.OpenXmlFormats.Wordprocessing;
using NPOI.XWPF.UserModel;

namespace Xceed.Document.NET
{
    /// <summary>
    /// A paragraph. Font, FontSize and Bold format all its text (TorleRo formats a paragraph
    /// after appending to it) and its paragraph mark, so they also size an empty paragraph.
    /// </summary>
    public class Paragraph
    {
        internal readonly Container Container;
        internal readonly CT_P P;

        internal Paragraph(Container container, CT_P p)
        {
            Container = container;
            P = p;
        }

        public Alignment Alignment
        {
            get { return WordXml.Alignment(P.pPr == null ? null : P.pPr.jc); }
            set { PPr.jc = WordXml.Jc(value); }
        }

        private CT_PPr PPr
        {
            get { return P.pPr ?? P.AddNewPPr(); }
        }

        private CT_ParaRPr MarkRPr
        {
            get { return PPr.rPr ?? PPr.AddNewRPr(); }
        }

        /// <summary>
        /// Appends the text as a new run; a line feed becomes a line break.
        /// </summary>
        public Paragraph Append(string text)
        {
            CT_R r = P.AddNewR();
            string[] lines = (text ?? string.Empty).Split('\n');
            for (int i = 0; i < lines.Length; i++)
            {
                if (i > 0)
                {
                    r.AddNewBr().type = ST_BrType.textWrapping;
                }
                CT_Text t = r.AddNewT();
                t.Value = lines[i].TrimEnd('\r');
                t.space = "preserve";
            }
            return this;
        }

        public Paragraph Font(string fontName)
        {
            foreach (CT_R r in WordXml.Runs(P))
            {
                RPr(r).rFonts = Fonts(fontName);
            }
            MarkRPr.rFonts = Fonts(fontName);
            return this;
        }

        public Paragraph Font(Font font)
        {
            return Font(font.Name);
        }

        public Paragraph FontSize(double fontSize)
        {
            ulong halfPoints = (ulong)Math.Max(1, Math.Round(fontSize * 2));
            foreach (CT_R r in WordXml.Runs(P))
            {
                RPr(r).sz = new CT_HpsMeasure { val = halfPoints };
                RPr(r).szCs = new CT_HpsMeasure { val = halfPoints };
            }
            MarkRPr.sz = new CT_HpsMeasure { val = halfPoints };
            MarkRPr.szCs = new CT_HpsMeasure { val = halfPoints };
            return this;
        }

        public Paragraph Bold(bool isBold = true)
        {
            foreach (CT_R r in WordXml.Runs(P))
            {
                RPr(r).b = isBold ? new CT_OnOff { val = true } : null;
            }
            MarkRPr.b = isBold ? new CT_OnOff { val = true } : null;
            return this;
        }

        /// <summary>
        /// Appends the picture inline, at the size it was created with.
        /// </summary>
        public Paragraph AppendPicture(Picture picture)
        {
            XWPFRun run = new XWPFParagraph(P, Container.Part).CreateRun();
            using (var stream = new MemoryStream(picture.Image.Data))
            {
                run.AddPicture(stream, (int)picture.Image.Type, picture.Image.FileName, Emu(picture.Width), Emu(picture.Height));
            }
            return this;
        }

        public void AppendPageNumber(PageNumberFormat format)
        {
            AppendField("PAGE");
        }

        public void AppendPageCount(PageNumberFormat format)
        {
            AppendField("NUMPAGES");
        }

        /// <summary>
        /// Spacing before the paragraph left to the application (w:beforeAutospacing).
        /// </summary>
        public void SetLineSpacing(LineSpacingTypeAuto spacingType)
        {
            CT_Spacing spacing = PPr.spacing ?? PPr.AddNewSpacing();
            spacing.beforeAutospacing = ST_OnOff.on;
            spacing.beforeAutospacingSpecified = true;
        }

        public List<Bookmark> GetBookmarks()
        {
            return P.Items.OfType<CT_Bookmark>().Select(b => new Bookmark(b.name)).ToList();
        }

        /// <summary>
        /// Inserts a table of empty cells just before this paragraph, in the same body or cell.
        /// </summary>
        public Table InsertTableBeforeSelf(int rowCount, int columnCount)
        {
            Table table = Table.Create(Container, rowCount, columnCount);
            WordXml.Insert(Container.Owner, WordXml.IndexOf(WordXml.Items(Container.Owner), P), table.Tbl);
            return table;
        }

        private static CT_RPr RPr(CT_R r)
        {
            return r.rPr ?? r.AddNewRPr();
        }

        private static CT_Fonts Fonts(string name)
        {
            return new CT_Fonts { ascii = name, hAnsi = name, eastAsia = name, cs = name };
        }

        private static int Emu(float points)
        {
            return (int)Math.Round(points * 12700);
        }

        /// <summary>
        /// A field (begin, code, separate, shown value, end) that Word and LibreOffice update.
        /// </summary>
        private void AppendField(string code)
        {
            P.AddNewR().AddNewFldChar().fldCharType = ST_FldCharType.begin;
            CT_Text instr = P.AddNewR().AddNewInstrText();
            instr.Value = " " + code + " ";
            instr.space = "preserve";
            P.AddNewR().AddNewFldChar().fldCharType = ST_FldCharType.separate;
            P.AddNewR().AddNewT().Value = "1";
            P.AddNewR().AddNewFldChar().fldCharType = ST_FldCharType.end;
        }
    }
}
