/*
 * IComparer that orders ListView items by the text of one subitem column, in the direction given.
 */
using System.Collections;
using System.Windows.Forms;

namespace CYSANIX.DataAssistant.ListTools
{
    // Сравнение строк ListView по колонке: числа - как числа, остальное - как текст
    public class ListViewItemComparer : IComparer
    {
        private readonly int column;
        private readonly SortOrder order;

        public ListViewItemComparer(int column, SortOrder order)
        {
            this.column = column;
            this.order = order;
        }

        public int Compare(object x, object y)
        {
            var first = ((ListViewItem)x).SubItems[column].Text;
            var second = ((ListViewItem)y).SubItems[column].Text;

            // Numbers compare as numbers only when both texts parse as long, so "9" sorts before
            // "10". If either fails to parse, both compare as text.
            int result = long.TryParse(first, out long a) && long.TryParse(second, out long b)
                ? a.CompareTo(b)
                : string.Compare(first, second);

            // Descending negates the result; any other order sorts ascending.
            return order == SortOrder.Descending ? -result : result;
        }
    }
}
