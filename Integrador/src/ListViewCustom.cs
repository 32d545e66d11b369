/*
 * An object list view whose window is created with the Win32 WS_EX_LEFTSCROLLBAR extended style,
 * which puts the vertical scroll bar on the left.
 */
using System.Windows.Forms;

namespace Integrador
{
    public class ListViewCustom : BrightIdeasSoftware.ObjectListView
    {
        private const int WS_EX_LEFTSCROLLBAR = 0x00004000;
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                // OR-ing keeps every extended style the base class already set.
                cp.ExStyle |= WS_EX_LEFTSCROLLBAR;
                return cp;
            }
        }
    }
}
