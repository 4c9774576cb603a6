// Stand-in for the Xceed DocX library (Xceed.Words.NET / Xceed.Document.NET): only the members TorleRo
// calls, writing .docx through NPOI XWPF. This file: the document, its headers and footers, and the
// containers of paragraphs. Sizes are in points.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using NPOI.OpenXmlFormats.Wordprocessing;
using NPOI.XWPF.UserModel;

namespace Xceed.Document.NET
{
    /// <summary>
    /// Something holding paragraphs: the document body, a table cell, a header or a footer.
    /// </summary>
    public abstract class Container
    {
        internal Document Document;
        internal readonly object Owner;
        internal readonly IBody Part;

        internal Container(Document document, object owner, IBody part)
        {
            Document = document;
            Owner = owner;
            Part = part;
        }

        public virtual ReadOnlyCollection<Paragraph> Paragraphs
        {
            get { return WordXml.Items(Owner).OfType<CT_P>().Select(p => new Paragraph(this, p)).ToList().AsReadOnly(); }
        }

        public Paragraph InsertParagraph()
        {
            return InsertParagraph(string.Empty);
        }

        public Paragraph InsertParagraph(string text)
        {
            var p = new CT_P();
            WordXml.Add(Owner, p);
            var paragraph = new Paragraph(this, p);
            if (!string.IsNullOrEmpty(text))
            {
                paragraph.Append(text);
            }
            return paragraph;
        }
    }

    public class Document : Container
    {
        internal readonly XWPFDocument Package;
        private readonly CT_Body body;
        private readonly string fileName;

        internal Document(XWPFDocument package, string fileName)
            : base(null, package.Document.body, package)
        {
            Document = this;
            Package = package;
            body = package.Document.body;
            this.fileName = fileName;
            Headers = new Headers();
            Footers = new Footers();
            CT_SectPr sectPr = body.sectPr;
            foreach (CT_HdrFtrRef reference in sectPr?.headerReference ?? new List<CT_HdrFtrRef>())
            {
                var header = package.GetRelationById(reference.id) as XWPFHeader;
                if (reference.type == ST_HdrFtr.@default && header != null)
                {
                    Headers.Odd = new Header(this, header);
                }
            }
            foreach (CT_HdrFtrRef reference in sectPr?.footerReference ?? new List<CT_HdrFtrRef>())
            {
                var footer = package.GetRelationById(reference.id) as XWPFFooter;
                if (reference.type == ST_HdrFtr.@default && footer != null)
                {
                    Footers.Odd = new Footer(this, footer);
                }
            }
        }

        /// <summary>
        /// Every paragraph of the body in document order, those in tables included.
        /// </summary>
        public override ReadOnlyCollection<Paragraph> Paragraphs
        {
            get { return AllParagraphs().ToList().AsReadOnly(); }
        }

        public Headers Headers { get; }

        public Footers Footers { get; }

        public float PageWidth
        {
            get { return PageSize.w / 20f; }
        }

        public float PageHeight
        {
            get { return PageSize.h / 20f; }
        }

        public float MarginTop
        {
            get { return PageMargins.top / 20f; }
            set { PageMargins.top = WordXml.Twips(value); }
        }

        public float MarginBottom
        {
            get { return PageMargins.bottom / 20f; }
            set { PageMargins.bottom = WordXml.Twips(value); }
        }

        public float MarginLeft
        {
            get { return PageMargins.left / 20f; }
            set { PageMargins.left = WordXml.Twips(value); }
        }

        public float MarginRight
        {
            get { return PageMargins.right / 20f; }
            set { PageMargins.right = WordXml.Twips(value); }
        }

        private CT_PageSz PageSize
        {
            get
            {
                SetUpPage();
                return body.sectPr.pgSz;
            }
        }

        private CT_PageMar PageMargins
        {
            get
            {
                SetUpPage();
                return body.sectPr.pgMar;
            }
        }

        /// <summary>
        /// Adds the default (odd page) header, holding one empty paragraph.
        /// </summary>
        public void AddHeaders()
        {
            // This stub creates only the default header and keeps one that is already there,
            // whereas DocX's AddHeaders also creates the first-page and even-page headers.
            if (Headers.Odd == null)
            {
                Headers.Odd = new Header(this, Package.CreateHeader(NPOI.WP.UserModel.HeaderFooterType.DEFAULT));
            }
        }

        /// <summary>
        /// Adds the default (odd page) footer, holding one empty paragraph.
        /// </summary>
        public void AddFooters()
        {
            // This stub creates only the default footer and keeps one that is already there,
            // whereas DocX's AddFooters also creates the first-page and even-page footers.
            if (Footers.Odd == null)
            {
                Footers.Odd = new Footer(this, Package.CreateFooter(NPOI.WP.UserModel.HeaderFooterType.DEFAULT));
            }
        }

        public Image AddImage(string filename)
        {
            return new Image(filename);
        }

        /// <summary>
        /// Appends a table of empty cells, its columns sharing the width between the margins.
        /// </summary>
        public Table InsertTable(int rowCount, int columnCount)
        {
            Table table = Table.Create(this, rowCount, columnCount);
            WordXml.Add(body, table.Tbl);
            return table;
        }

        /// <summary>
        /// Inserts a table after the paragraph holding the character at index (as FindAll counts).
        /// </summary>
        public Table InsertTable(int index, int rowCount, int columnCount)
        {
            // DocX splits the paragraph at the index and puts the table between the two halves.
            // This stub leaves the paragraph whole and puts the table after it. Only w:t text
            // counts toward the index. An index at or past the end of that text appends the table
            // to the body, as the overload without an index does.
            int pos = 0;
            foreach (Paragraph paragraph in AllParagraphs())
            {
                pos += WordXml.Text(paragraph.P).Length;
                if (index < pos)
                {
                    Table table = Table.Create(paragraph.Container, rowCount, columnCount);
                    object owner = paragraph.Container.Owner;
                    int at = WordXml.IndexOf(WordXml.Items(owner), paragraph.P) + 1;
                    WordXml.Insert(owner, at, table.Tbl);
                    if (owner is CT_Tc && at == WordXml.Items(owner).Count - 1)
                    {
                        WordXml.Add(owner, new CT_P());
                    }
                    return table;
                }
            }
            return InsertTable(rowCount, columnCount);
        }

        /// <summary>
        /// Replaces the text everywhere in the body, its tables, headers and footers, also where it
        /// runs over several runs of a paragraph.
        /// </summary>
        public void ReplaceText(string searchValue, string newValue)
        {
            if (string.IsNullOrEmpty(searchValue))
            {
                return;
            }
            IEnumerable<object> owners = new object[] { body }
                .Concat(Package.HeaderList.Select(h => (object)h._getHdrFtr()))
                .Concat(Package.FooterList.Select(f => (object)f._getHdrFtr()));
            foreach (object owner in owners)
            {
                foreach (var entry in WordXml.Paragraphs(owner))
                {
                    WordXml.ReplaceText(entry.Item2, searchValue, newValue ?? string.Empty);
                }
            }
        }

        /// <summary>
        /// Where the text occurs in the body's text (its paragraphs' texts one after another).
        /// </summary>
        public List<int> FindAll(string str)
        {
            var found = new List<int>();
            if (string.IsNullOrEmpty(str))
            {
                return found;
            }
            string text = string.Concat(AllParagraphs().Select(p => WordXml.Text(p.P)));
            for (int i = text.IndexOf(str, StringComparison.Ordinal); i >= 0; i = text.IndexOf(str, i + str.Length, StringComparison.Ordinal))
            {
                found.Add(i);
            }
            return found;
        }

        public void Save()
        {
            SaveAs(fileName);
        }

        public void SaveAs(string filename)
        {
            using (var stream = new FileStream(filename, FileMode.Create, FileAccess.Write))
            {
                Package.Write(stream);
            }
        }

        /// <summary>
        /// Gives the document a page size (A4) and margins (an inch each) where it names none.
        /// </summary>
        internal void SetUpPage()
        {
            CT_SectPr sectPr = body.sectPr ?? (body.sectPr = new CT_SectPr());
            if (sectPr.pgSz == null || sectPr.pgSz.w == 0 || sectPr.pgSz.h == 0)
            {
                sectPr.pgSz = new CT_PageSz { w = 11906, wSpecified = true, h = 16838, hSpecified = true };
            }
            CT_PageMar mar = sectPr.pgMar;
            if (mar == null || (mar.top == 0 && mar.bottom == 0 && mar.left == 0 && mar.right == 0))
            {
                sectPr.pgMar = new CT_PageMar { top = 1440, bottom = 1440, left = 1440, right = 1440, header = 720, footer = 720 };
            }
        }

        private IEnumerable<Paragraph> AllParagraphs()
        {
            foreach (var entry in WordXml.Paragraphs(body))
            {
                Container container = entry.Item1 == body ? (Container)this : new Cell(this, (CT_Tc)entry.Item1);
                yield return new Paragraph(container, entry.Item2);
            }
        }
    }

    public class Headers
    {
        internal Headers()
        {
        }

        /// <summary>
        /// The default header (odd pages), null until added.
        /// </summary>
        public Header Odd { get; internal set; }
    }

    public class Footers
    {
        internal Footers()
        {
        }

        /// <summary>
        /// The default footer (odd pages), null until added.
        /// </summary>
        public Footer Odd { get; internal set; }
    }

    public class Header : Container
    {
        internal Header(Document document, XWPFHeader header)
            : base(document, header._getHdrFtr(), header)
        {
            WordXml.EnsureParagraph(Owner);
        }
    }

    public class Footer : Container
    {
        internal Footer(Document document, XWPFFooter footer)
            : base(document, footer._getHdrFtr(), footer)
        {
            WordXml.EnsureParagraph(Owner);
        }
    }

    /// <summary>
    /// Helpers over NPOI's WordprocessingML objects: the item lists of the body, cells, headers,
    /// footers and rows (each kept beside its list of element names), runs and their text.
    /// </summary>
    internal static class WordXml
    {
        internal static ulong Twips(double points)
        {
            return (ulong)Math.Max(0, Math.Round(points * 20));
        }

        /// <summary>
        /// Any alignment but center and right reads here as left, and Jc writes it as left,
        /// justified text included, whereas DocX keeps justified paragraphs and tables as both.
        /// </summary>
        internal static Alignment Alignment(CT_Jc jc)
        {
            if (jc != null && jc.val == ST_Jc.center)
            {
                return Xceed.Document.NET.Alignment.center;
            }
            return jc != null && jc.val == ST_Jc.right ? Xceed.Document.NET.Alignment.right : Xceed.Document.NET.Alignment.left;
        }

        internal static CT_Jc Jc(Alignment alignment)
        {
            ST_Jc val = alignment == Xceed.Document.NET.Alignment.center ? ST_Jc.center
                : alignment == Xceed.Document.NET.Alignment.right ? ST_Jc.right : ST_Jc.left;
            return new CT_Jc { val = val };
        }

        internal static ArrayList Items(object owner)
        {
            if (owner is CT_Body body)
            {
                return body.Items;
            }
            if (owner is CT_Tc tc)
            {
                return tc.Items;
            }
            if (owner is CT_HdrFtr hdrFtr)
            {
                return hdrFtr.Items;
            }
            if (owner is CT_Row row)
            {
                return row.Items;
            }
            throw new ArgumentException("Not a container: " + owner);
        }

        internal static int IndexOf(ArrayList items, object item)
        {
            for (int i = 0; i < items.Count; i++)
            {
                if (ReferenceEquals(items[i], item))
                {
                    return i;
                }
            }
            return -1;
        }

        internal static void Insert(object owner, int index, object item)
        {
            bool table = item is CT_Tbl;
            Items(owner).Insert(index, item);
            if (owner is CT_Body body)
            {
                body.ItemsElementName.Insert(index, table ? DocumentBodyItemChoiceType.tbl : DocumentBodyItemChoiceType.p);
            }
            else if (owner is CT_Tc tc)
            {
                tc.ItemsElementName.Insert(index, table ? ItemsChoiceTableCellType.tbl : ItemsChoiceTableCellType.p);
            }
            else if (owner is CT_HdrFtr hdrFtr)
            {
                hdrFtr.ItemsElementName.Insert(index, table ? ItemsChoiceType8.tbl : ItemsChoiceType8.p);
            }
        }

        internal static void Add(object owner, object item)
        {
            Insert(owner, Items(owner).Count, item);
        }

        internal static void Remove(object owner, object item)
        {
            int index = IndexOf(Items(owner), item);
            if (index < 0)
            {
                return;
            }
            Items(owner).RemoveAt(index);
            if (owner is CT_Body body)
            {
                body.ItemsElementName.RemoveAt(index);
            }
            else if (owner is CT_Tc tc)
            {
                tc.ItemsElementName.RemoveAt(index);
            }
            else if (owner is CT_HdrFtr hdrFtr)
            {
                hdrFtr.ItemsElementName.RemoveAt(index);
            }
            else if (owner is CT_Row row)
            {
                row.ItemsElementName.RemoveAt(index);
            }
        }

        internal static void EnsureParagraph(object owner)
        {
            if (!Items(owner).OfType<CT_P>().Any())
            {
                Add(owner, new CT_P());
            }
        }

        /// <summary>
        /// The paragraphs under owner in document order with the body or cell holding each,
        /// going into tables.
        /// </summary>
        internal static IEnumerable<Tuple<object, CT_P>> Paragraphs(object owner)
        {
            foreach (object item in Items(owner).Cast<object>().ToList())
            {
                if (item is CT_P p)
                {
                    yield return Tuple.Create(owner, p);
                }
                else if (item is CT_Tbl tbl)
                {
                    foreach (CT_Row row in tbl.GetTrList())
                    {
                        foreach (CT_Tc tc in row.GetTcList())
                        {
                            foreach (var entry in Paragraphs(tc))
                            {
                                yield return entry;
                            }
                        }
                    }
                }
            }
        }

        internal static IEnumerable<CT_R> Runs(CT_P p)
        {
            return p.Items.OfType<CT_R>();
        }

        /// <summary>
        /// The run's text elements (w:t), leaving out field codes.
        /// </summary>
        internal static IEnumerable<CT_Text> Texts(CT_R r)
        {
            for (int i = 0; i < r.Items.Count && i < r.ItemsElementName.Count; i++)
            {
                if (r.ItemsElementName[i] == RunItemsChoiceType.t)
                {
                    yield return (CT_Text)r.Items[i];
                }
            }
        }

        internal static string Text(CT_P p)
        {
            return string.Concat(Runs(p).SelectMany(Texts).Select(t => t.Value));
        }

        internal static void ReplaceText(CT_P p, string search, string replacement)
        {
            List<CT_Text> texts = Runs(p).SelectMany(Texts).ToList();
            string all = string.Concat(texts.Select(t => t.Value));
            var matches = new List<int>();
            for (int i = all.IndexOf(search, StringComparison.Ordinal); i >= 0; i = all.IndexOf(search, i + search.Length, StringComparison.Ordinal))
            {
                matches.Add(i);
            }
            // From the last match back, so the offsets of the earlier ones still hold.
            for (int m = matches.Count - 1; m >= 0; m--)
            {
                int start = matches[m];
                int end = start + search.Length;
                int pos = 0;
                bool first = true;
                foreach (CT_Text t in texts)
                {
                    string value = t.Value ?? string.Empty;
                    int tStart = pos;
                    pos += value.Length;
                    if (pos <= start || tStart >= end)
                    {
                        continue;
                    }
                    int from = Math.Max(start, tStart) - tStart;
                    int to = Math.Min(end, pos) - tStart;
                    t.Value = value.Substring(0, from) + (first ? replacement : string.Empty) + value.Substring(to);
                    t.space = "preserve";
                    first = false;
                }
            }
        }
    }
}
