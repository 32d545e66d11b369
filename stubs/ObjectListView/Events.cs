// Stand-in for the ObjectListView library (BrightIdeasSoftware): arguments of the FormatCell
// event, raised for each cell when its row is built.
using System;

namespace BrightIdeasSoftware
{
    /// <summary>
    /// Unlike ObjectListView, whose row arguments also carry DisplayIndex and a settable
    /// UseCellFormatEvents, this stub gives only ListView, Item, RowIndex and Model.
    /// </summary>
    public class FormatRowEventArgs : EventArgs
    {
        internal FormatRowEventArgs(ObjectListView listView, OLVListItem item, int rowIndex)
        {
            ListView = listView;
            Item = item;
            RowIndex = rowIndex;
        }

        public ObjectListView ListView { get; private set; }
        public OLVListItem Item { get; private set; }
        public int RowIndex { get; private set; }

        public object Model
        {
            get { return Item.RowObject; }
        }
    }

    public class FormatCellEventArgs : FormatRowEventArgs
    {
        internal FormatCellEventArgs(ObjectListView listView, OLVListItem item, int rowIndex, int columnIndex, OLVColumn column, OLVListSubItem subItem)
            : base(listView, item, rowIndex)
        {
            ColumnIndex = columnIndex;
            Column = column;
            SubItem = subItem;
        }

        public int ColumnIndex { get; private set; }
        public OLVColumn Column { get; private set; }
        public OLVListSubItem SubItem { get; private set; }

        public object CellValue
        {
            get { return SubItem.ModelValue; }
        }
    }
}
