/*
 * Provides one static column-click handler that sorts a ListView through its ListViewColumnSorter;
 * the instance constructor does nothing.
 */
using System;
using System.Windows.Forms;

namespace TorleRo
{
    /// <summary>
    /// ListViewItem通用排序
    /// </summary>
    public class ListViewSortCtrl
    {
        public ListViewSortCtrl()
        {
        }

        /// <summary>
        /// ListViewItem通用排序
        /// </summary>
        /// <param name="sender">ListView</param>
        /// <param name="e"></param>
        public static void ListView_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // The sender must be a ListView whose ListViewItemSorter is a ListViewColumnSorter;
            // otherwise the casts yield null and the next line throws NullReferenceException.
            ListView lv = sender as ListView;
            // Clicking column 2 while sorted on another column sorts it ascending; a second click
            // makes it descending, and a third makes it ascending again.
            if (e.Column == (lv.ListViewItemSorter as ListViewColumnSorter).SortColumn)
            {
                //再次点击同一列,倒序.否则顺序
                if ((lv.ListViewItemSorter as ListViewColumnSorter).Order == System.Windows.Forms.SortOrder.Ascending)
                {
                    (lv.ListViewItemSorter as ListViewColumnSorter).Order = System.Windows.Forms.SortOrder.Descending;
                }
                else
                {
                    (lv.ListViewItemSorter as ListViewColumnSorter).Order = System.Windows.Forms.SortOrder.Ascending;
                }
            }
            else
            {
                (lv.ListViewItemSorter as ListViewColumnSorter).SortColumn = e.Column;    //点击不同列,列=选择的列
                (lv.ListViewItemSorter as ListViewColumnSorter).Order = System.Windows.Forms.SortOrder.Ascending;//列排序=顺序
            }
            (sender as ListView).Sort();//正式开始排序
        }
    }
}
