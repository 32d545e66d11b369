// Stand-in for the ObjectListView library (BrightIdeasSoftware): the cell decorations. A
// decoration set on a sub-item in FormatCell is drawn over its row after the row's cells.
using System.Drawing;

namespace BrightIdeasSoftware
{
    public interface IOverlay
    {
        /// <summary>
        /// r is the client area of the list; the cell being decorated is CellBounds.
        /// </summary>
        void Draw(ObjectListView olv, Graphics g, Rectangle r);
    }

    public interface IDecoration : IOverlay
    {
        OLVListItem ListItem { get; set; }
        OLVListSubItem SubItem { get; set; }
    }

    public abstract class AbstractDecoration : IDecoration
    {
        public OLVListItem ListItem { get; set; }
        public OLVListSubItem SubItem { get; set; }

        /// <summary>
        /// Bounds of the decorated cell in the list's client coordinates, as the row is drawn now.
        /// </summary>
        public Rectangle CellBounds
        {
            get
            {
                if (ListItem == null || SubItem == null || ListItem.dono == null)
                    return Rectangle.Empty;
                return ListItem.dono.limitesCelula(ListItem.linha, SubItem.coluna);
            }
        }

        public abstract void Draw(ObjectListView olv, Graphics g, Rectangle r);
    }
}
