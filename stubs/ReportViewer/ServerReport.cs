// Stand-in for Microsoft.Reporting.WinForms (not served): the report-server side of the viewer,
// which the forms leave unused (they only clear its token).
namespace Microsoft.Reporting.WinForms
{
    public class ServerReport
    {
        public string BearerToken { get; set; }
    }
}
