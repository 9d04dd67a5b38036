/*
 * Orders ListView rows by the text of one column. If both texts parse as double they compare as
 * numbers, otherwise as dates if both parse as DateTime, and otherwise as plain strings. The sign
 * is then flipped for any order other than Ascending.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace DALTEDOR.Sender.Pres
{
    public class ListViewComparer : IComparer
    {
        private int ColumnNumber;
        private SortOrder SortOrder;
        public ListViewComparer(int column_number, SortOrder sort_order)
        {
            ColumnNumber = column_number;
            SortOrder = sort_order;
        }

        public int Compare(object object_x, object object_y)
        {
            ListViewItem lvi_x = object_x as ListViewItem;
            ListViewItem lvi_y = object_y as ListViewItem;
            string[] fields = { "", "" };
            // A row with no subitem at ColumnNumber compares as empty text, which parses as
            // neither number nor date, so that pair falls through to the string comparison.
            if (lvi_x.SubItems.Count <= ColumnNumber)
            {
                fields[0] = "";
            }
            else
            {
                fields[0] = lvi_x.SubItems[ColumnNumber].Text;
            }
            if (lvi_y.SubItems.Count <= ColumnNumber)
            {
                fields[1] = "";
            }
            else
            {
                fields[1] = lvi_y.SubItems[ColumnNumber].Text;
            }

            int result;
            double dbl_x, dbl_y;
            DateTime date_x, date_y;
            if (Double.TryParse(fields[0], out dbl_x) &&
                Double.TryParse(fields[1], out dbl_y))
            {
                result = dbl_x.CompareTo(dbl_y);
            }
            else if (DateTime.TryParse(fields[0], out date_x) &&
                     DateTime.TryParse(fields[1], out date_y))
            {
                result = date_x.CompareTo(date_y);
            }
            else
            {
                result = fields[0].CompareTo(fields[1]);
            }

            if (SortOrder == SortOrder.Ascending)
            {
                return result;
            }
            else
            {
                // Descending and None both reverse the result; for texts 2 and 10 the numeric
                // result -1 becomes 1, whereas a string comparison would have put 10 first.
                return -result;
            }
        }
    }
}
