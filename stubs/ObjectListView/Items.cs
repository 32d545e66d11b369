// Stand-in for the ObjectListView library (BrightIdeasSoftware): a row holds its model object,
// each cell its aspect value and its decoration.
using System.Windows.Forms;

namespace BrightIdeasSoftware
{
    public class OLVListItem : ListViewItem
    {
        internal ObjectListView dono;
        internal int linha;

        public OLVListItem(object rowObject)
        {
            RowObject = rowObject;
        }

        public object RowObject { get; private set; }
    }

    public class OLVListSubItem : ListViewItem.ListViewSubItem
    {
        internal int coluna;

        public OLVListSubItem(object modelValue, string text, int coluna)
        {
            ModelValue = modelValue;
            Text = text;
            this.coluna = coluna;
        }

        /// <summary>
        /// The aspect value before AspectToStringConverter turned it into the cell text.
        /// </summary>
        public object ModelValue { get; private set; }

        public IDecoration Decoration { get; set; }
    }
}
