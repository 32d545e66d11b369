// Stand-in for Microsoft.Reporting.WinForms (not served): a warning of LocalReport.Render. This
// stand-in renders no layout, so it gives none.
namespace Microsoft.Reporting.WinForms
{
    public class Warning
    {
    }
}
