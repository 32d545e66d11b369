// Stand-in for Microsoft.Reporting.WinForms (not served): a data set of a report (DataSet1 ...)
// and the object that holds its rows (a list, a DataTable, a BindingSource ...).
namespace Microsoft.Reporting.WinForms
{
    public class ReportDataSource
    {
        public ReportDataSource()
        {
        }

        public ReportDataSource(string name, object value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; set; }

        public object Value { get; set; }
    }
}
