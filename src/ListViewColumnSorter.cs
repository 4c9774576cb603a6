/*
 * Compares two ListView items by the text of column SortColumn using culture-sensitive
 * string.Compare, negating the result for Descending and reporting every pair as equal under None.
 */
using System.Collections;
using System.Windows.Forms;

namespace TorleRo
{
    /// <summary>
    /// Sorts ListView items by the text of one column.
    /// </summary>
    public class ListViewColumnSorter : IComparer
    {
        public int SortColumn { get; set; } = 0;

        public SortOrder Order { get; set; } = SortOrder.None;

        public int Compare(object x, object y)
        {
            ListViewItem a = (ListViewItem)x, b = (ListViewItem)y;
            // An item with too few subitems compares as empty text, so it sorts ahead of filled
            // cells when ascending.
            string ta = SortColumn < a.SubItems.Count ? a.SubItems[SortColumn].Text : "";
            string tb = SortColumn < b.SubItems.Count ? b.SubItems[SortColumn].Text : "";
            int result = string.Compare(ta, tb);
            if (Order == SortOrder.Descending)
            {
                return -result;
            }
            return Order == SortOrder.None ? 0 : result;
        }
    }
}
