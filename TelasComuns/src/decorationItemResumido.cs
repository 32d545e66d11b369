/*
 * decorationItem at the shared FontSize, without the column 2 detail line.
 */
using BLL;
using BrightIdeasSoftware;
using CustomControls;

namespace TelasComuns
{
    public class decorationItemResumido : decorationItem
    {
        public decorationItemResumido(FormatCellEventArgs e)
            : base(e, decorationItem.FontSize)
        {
            ;
        }
    }
}
