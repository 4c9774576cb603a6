// Stand-in for the Xceed DocX library (Xceed.Words.NET / Xceed.Document.NET): only the members TorleRo
// calls, writing .docx through NPOI XWPF. This file: tables, rows and cells. Sizes are in points.
using System;
using System.Collections.Generic;
using System.Linq;
using NPOI.OpenXmlFormats.Wordprocessing;

namespace Xceed.Document.NET
{
    public class Table
    {
        internal readonly Container Container;
        internal readonly CT_Tbl Tbl;

        private Table(Container container, CT_Tbl tbl)
        {
            Container = container;
            Tbl = tbl;
        }

        /// <summary>
        /// Rows of the table; a row's merged cells are gone from its Cells.
        /// </summary>
        public List<Row> Rows
        {
            get { return Tbl.GetTrList().Select(r => new Row(this, r)).ToList(); }
        }

        public Alignment Alignment
        {
            get { return WordXml.Alignment(TblPr.jc); }
            set { TblPr.jc = WordXml.Jc(value); }
        }

        private CT_TblPr TblPr
        {
            get { return Tbl.tblPr ?? Tbl.AddNewTblPr(); }
        }

        /// <summary>
        /// A table of empty cells with single borders, its columns sharing the width between the
        /// page margins. It is not placed anywhere yet.
        /// </summary>
        internal static Table Create(Container container, int rowCount, int columnCount)
        {
            Document document = container.Document;
            document.SetUpPage();
            double textWidth = document.PageWidth - document.MarginLeft - document.MarginRight;
            ulong columnWidth = WordXml.Twips(textWidth / Math.Max(1, columnCount));
            var tbl = new CT_Tbl();
            var table = new Table(container, tbl);
            table.TblPr.tblW = new CT_TblWidth { w = "0", type = ST_TblWidth.auto };
            var border = new Border(BorderStyle.Tcbs_single, BorderSize.two, 0, System.Drawing.Color.Black);
            foreach (TableBorderType type in Enum.GetValues(typeof(TableBorderType)))
            {
                table.SetBorder(type, border);
            }
            CT_TblGrid grid = tbl.AddNewTblGrid();
            for (int c = 0; c < columnCount; c++)
            {
                CT_TblGridCol col = grid.AddNewGridCol();
                col.w = columnWidth;
                col.wSpecified = true;
            }
            for (int r = 0; r < rowCount; r++)
            {
                CT_Row row = tbl.AddNewTr();
                for (int c = 0; c < columnCount; c++)
                {
                    CT_Tc tc = row.AddNewTc();
                    tc.AddNewTcPr().tcW = new CT_TblWidth { w = columnWidth.ToString(), type = ST_TblWidth.dxa };
                    tc.AddNewP();
                }
            }
            return table;
        }

        public void SetBorder(TableBorderType borderType, Border border)
        {
            CT_TblBorders borders = TblPr.tblBorders ?? (TblPr.tblBorders = new CT_TblBorders());
            CT_Border line = border.ToXml();
            switch (borderType)
            {
                case TableBorderType.Top:
                    borders.top = line;
                    break;
                case TableBorderType.Bottom:
                    borders.bottom = line;
                    break;
                case TableBorderType.Left:
                    borders.left = line;
                    break;
                case TableBorderType.Right:
                    borders.right = line;
                    break;
                case TableBorderType.InsideH:
                    borders.insideH = line;
                    break;
                case TableBorderType.InsideV:
                    borders.insideV = line;
                    break;
            }
        }

        public void SetTableCellMargin(TableCellMarginType type, double margin)
        {
            CT_TblCellMar margins = TblPr.tblCellMar ?? (TblPr.tblCellMar = new CT_TblCellMar());
            var width = new CT_TblWidth { w = WordXml.Twips(margin).ToString(), type = ST_TblWidth.dxa };
            switch (type)
            {
                case TableCellMarginType.left:
                    margins.left = width;
                    break;
                case TableCellMarginType.right:
                    margins.right = width;
                    break;
                case TableCellMarginType.top:
                    margins.top = width;
                    break;
                case TableCellMarginType.bottom:
                    margins.bottom = width;
                    break;
            }
        }

        /// <summary>
        /// Sets the width of the column and of each row's cell at that index.
        /// </summary>
        public void SetColumnWidth(int index, double width)
        {
            ulong twips = WordXml.Twips(width);
            List<CT_TblGridCol> cols = Tbl.tblGrid.gridCol;
            if (index < cols.Count)
            {
                cols[index].w = twips;
                cols[index].wSpecified = true;
            }
            foreach (CT_Row row in Tbl.GetTrList())
            {
                IList<CT_Tc> cells = row.GetTcList();
                if (index < cells.Count)
                {
                    Cell.SetWidth(cells[index], twips);
                }
            }
        }

        /// <summary>
        /// Merges the cells at columnIndex from startRow to endRow into the first of them (what the
        /// others hold moves there); the cells stay in their rows.
        /// </summary>
        public void MergeCellsInColumn(int columnIndex, int startRow, int endRow)
        {
            List<CT_Row> rows = Tbl.GetTrList();
            CT_Tc first = null;
            for (int r = startRow; r <= endRow && r < rows.Count; r++)
            {
                IList<CT_Tc> cells = rows[r].GetTcList();
                if (columnIndex >= cells.Count)
                {
                    continue;
                }
                CT_Tc tc = cells[columnIndex];
                CT_TcPr pr = tc.tcPr ?? tc.AddNewTcPr();
                if (first == null)
                {
                    first = tc;
                    pr.vMerge = new CT_VMerge { val = ST_Merge.restart };
                }
                else
                {
                    Cell.MoveContent(tc, first);
                    pr.vMerge = new CT_VMerge { val = ST_Merge.@continue };
                }
            }
        }

        public void InsertPageBreakAfterSelf()
        {
            var p = new CT_P();
            CT_Br br = p.AddNewR().AddNewBr();
            br.type = ST_BrType.page;
            br.typeSpecified = true;
            object owner = Container.Owner;
            WordXml.Insert(owner, WordXml.IndexOf(WordXml.Items(owner), Tbl) + 1, p);
        }
    }

    public class Row
    {
        private readonly Table table;
        private readonly CT_Row row;

        internal Row(Table table, CT_Row row)
        {
            this.table = table;
            this.row = row;
        }

        public List<Cell> Cells
        {
            get { return row.GetTcList().Select(tc => new Cell(table.Container.Document, tc)).ToList(); }
        }

        /// <summary>
        /// The least height of the row.
        /// </summary>
        public double Height
        {
            get
            {
                CT_Height height = row.trPr == null ? null : row.trPr.GetTrHeightList().FirstOrDefault();
                return height == null ? 0 : height.val / 20.0;
            }
            set
            {
                CT_TrPr trPr = row.trPr ?? row.AddNewTrPr();
                CT_Height height = trPr.GetTrHeightList().FirstOrDefault() ?? trPr.AddNewTrHeight();
                height.val = WordXml.Twips(value);
                height.hRule = ST_HeightRule.atLeast;
            }
        }

        /// <summary>
        /// Merges the cells from startIndex to endIndex into the first of them (what the others
        /// hold moves there). The others leave the row, so the indexes of later cells shift down.
        /// </summary>
        public void MergeCells(int startIndex, int endIndex)
        {
            List<CT_Tc> cells = row.GetTcList().ToList();
            if (startIndex < 0 || endIndex >= cells.Count)
            {
                throw new ArgumentOutOfRangeException(nameof(endIndex));
            }
            if (endIndex <= startIndex)
            {
                return;
            }
            CT_Tc first = cells[startIndex];
            int span = 0;
            ulong width = 0;
            for (int i = startIndex; i <= endIndex; i++)
            {
                span += Cell.GridSpan(cells[i]);
                width += Cell.Width(cells[i]);
            }
            for (int i = startIndex + 1; i <= endIndex; i++)
            {
                Cell.MoveContent(cells[i], first);
                WordXml.Remove(row, cells[i]);
            }
            CT_TcPr pr = first.tcPr ?? first.AddNewTcPr();
            pr.gridSpan = new CT_DecimalNumber { val = span.ToString() };
            Cell.SetWidth(first, width);
        }
    }

    public class Cell : Container
    {
        private readonly CT_Tc tc;

        internal Cell(Document document, CT_Tc tc)
            : base(document, tc, document.Package)
        {
            this.tc = tc;
        }

        public VerticalAlignment VerticalAlignment
        {
            get
            {
                CT_VerticalJc vAlign = tc.tcPr == null ? null : tc.tcPr.vAlign;
                // Only a center vAlign reads as Center; any other, bottom included, reads as Top.
                // The setter writes top for every value but Center, whereas DocX also keeps
                // Bottom.
                return vAlign != null && vAlign.val == ST_VerticalJc.center ? VerticalAlignment.Center : VerticalAlignment.Top;
            }
            set
            {
                CT_TcPr pr = tc.tcPr ?? tc.AddNewTcPr();
                pr.vAlign = new CT_VerticalJc { val = value == VerticalAlignment.Center ? ST_VerticalJc.center : ST_VerticalJc.top };
            }
        }

        internal static int GridSpan(CT_Tc tc)
        {
            int span;
            CT_DecimalNumber gridSpan = tc.tcPr == null ? null : tc.tcPr.gridSpan;
            return gridSpan != null && int.TryParse(gridSpan.val, out span) ? span : 1;
        }

        internal static ulong Width(CT_Tc tc)
        {
            ulong width;
            CT_TblWidth tcW = tc.tcPr == null ? null : tc.tcPr.tcW;
            return tcW != null && ulong.TryParse(tcW.w, out width) ? width : 0;
        }

        internal static void SetWidth(CT_Tc tc, ulong twips)
        {
            CT_TcPr pr = tc.tcPr ?? tc.AddNewTcPr();
            pr.tcW = new CT_TblWidth { w = twips.ToString(), type = ST_TblWidth.dxa };
        }

        /// <summary>
        /// Moves the paragraphs with content and the tables of one cell to the end of another;
        /// both keep at least one paragraph, and a cell never ends with a table.
        /// </summary>
        internal static void MoveContent(CT_Tc from, CT_Tc to)
        {
            foreach (object item in WordXml.Items(from).Cast<object>().ToList())
            {
                var p = item as CT_P;
                if (item is CT_Tbl || (p != null && WordXml.Runs(p).Any()))
                {
                    WordXml.Remove(from, item);
                    WordXml.Add(to, item);
                }
            }
            WordXml.EnsureParagraph(from);
            if (WordXml.Items(to)[WordXml.Items(to).Count - 1] is CT_Tbl)
            {
                WordXml.Add(to, new CT_P());
            }
        }
    }
}
