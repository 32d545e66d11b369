// Stand-in for Microsoft.Reporting.WinForms (not served): the local report of the viewer. It
// keeps what the form hands to it (the name of the .rdlc, the data sources and the parameters)
// and writes that out as text, one table per data source; the .rdlc layout itself is not
// rendered. Each time the report is shown or rendered the text goes to
// <temp>/ReportViewer/<report name>.txt.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace Microsoft.Reporting.WinForms
{
    public class LocalReport
    {
        private readonly Collection<ReportDataSource> dataSources = new Collection<ReportDataSource>();
        private readonly List<ReportParameter> parameters = new List<ReportParameter>();

        /// <summary>
        /// Name of the report's embedded .rdlc (e.g. "Telas.relatTitulos.rdlc").
        /// </summary>
        public string ReportEmbeddedResource { get; set; }

        public Collection<ReportDataSource> DataSources
        {
            get { return dataSources; }
        }

        /// <summary>
        /// Whether the report may load images from file:// paths given in parameters; kept, as
        /// no image is drawn here.
        /// </summary>
        public bool EnableExternalImages { get; set; }

        /// <summary>
        /// Sets the given parameters; a parameter set again by name takes the new value, the
        /// others keep theirs.
        /// </summary>
        public void SetParameters(IEnumerable<ReportParameter> parameters)
        {
            foreach (ReportParameter p in parameters)
            {
                int i = this.parameters.FindIndex(x => x.Name == p.Name);
                if (i >= 0)
                    this.parameters[i] = p;
                else
                    this.parameters.Add(p);
            }
        }

        /// <summary>
        /// Renders the report in the given format. Only "PDF" is known: a PDF of the text of the
        /// report (parameters and data tables).
        /// </summary>
        public byte[] Render(string format, string deviceInfo, out string mimeType, out string encoding, out string fileNameExtension, out string[] streams, out Warning[] warnings)
        {
            if (!string.Equals(format, "PDF", StringComparison.OrdinalIgnoreCase))
                throw new ArgumentException("Formato de relatório não suportado: " + format, "format");

            string texto = Texto();
            Grava(texto);

            mimeType = "application/pdf";
            encoding = null;
            fileNameExtension = "pdf";
            streams = new string[0];
            warnings = new Warning[0];
            return PdfTexto.Gera(texto.Replace("\r\n", "\n").Split('\n'));
        }

        /// <summary>
        /// The file the text of this report is written to.
        /// </summary>
        internal string Arquivo()
        {
            string nome = string.IsNullOrEmpty(ReportEmbeddedResource) ? "relatorio" : ReportEmbeddedResource;
            foreach (char c in Path.GetInvalidFileNameChars())
                nome = nome.Replace(c, '_');
            return Path.Combine(Path.Combine(Path.GetTempPath(), "ReportViewer"), nome + ".txt");
        }

        internal void Grava(string texto)
        {
            string arquivo = Arquivo();
            Directory.CreateDirectory(Path.GetDirectoryName(arquivo));
            File.WriteAllText(arquivo, texto, Encoding.UTF8);
        }

        internal IEnumerable<ReportParameter> Parametros
        {
            get { return parameters; }
        }

        /// <summary>
        /// The rows of a data source as a table of text: one column per property of the items
        /// (or per column of a DataTable), as a grid bound to it would show them.
        /// </summary>
        internal static DataTable Tabela(ReportDataSource ds)
        {
            DataTable tabela = new DataTable(ds.Name ?? string.Empty);
            object valor = ds.Value;
            if (valor == null)
                return tabela;

            // A BindingSource whose DataSource is only a type (as the designer leaves it) has an
            // empty list of that type; its properties are still the columns.
            object lista = ListBindingHelper.GetList(valor);
            PropertyDescriptorCollection props = ListBindingHelper.GetListItemProperties(valor);

            IEnumerable itens = lista as IEnumerable;
            if (itens == null || lista is string)
            {
                itens = new object[] { lista };
                props = TypeDescriptor.GetProperties(lista);
            }

            List<PropertyDescriptor> colunas = props.Cast<PropertyDescriptor>().ToList();
            bool simples = colunas.Count == 0;
            if (simples)
                tabela.Columns.Add("Valor", typeof(string));
            foreach (PropertyDescriptor p in colunas)
                tabela.Columns.Add(p.Name, typeof(string));

            foreach (object item in itens)
            {
                DataRow row = tabela.NewRow();
                if (simples)
                    row[0] = Formata(item);
                else
                    for (int i = 0; i < colunas.Count; i++)
                        row[i] = Formata(colunas[i].GetValue(item));
                tabela.Rows.Add(row);
            }
            return tabela;
        }

        private static string Formata(object valor)
        {
            if (valor == null || valor is DBNull)
                return string.Empty;
            if (valor is IFormattable)
                return ((IFormattable)valor).ToString(null, CultureInfo.CurrentCulture);
            return valor.ToString();
        }

        /// <summary>
        /// The report as text: its name, the parameters in the order they were set, then each data
        /// source as a table with a header line.
        /// </summary>
        internal string Texto()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("Relatório: " + ReportEmbeddedResource);
            sb.AppendLine("Gerado em: " + DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"));
            sb.AppendLine();
            sb.AppendLine("Parâmetros:");
            foreach (ReportParameter p in parameters)
                sb.AppendLine("  " + p.Name + " = " + UmaLinha(p.Value));

            foreach (ReportDataSource ds in dataSources)
            {
                DataTable t = Tabela(ds);
                sb.AppendLine();
                sb.AppendLine(ds.Name + " (" + t.Rows.Count + " linhas):");
                sb.AppendLine("  " + string.Join(" | ", t.Columns.Cast<DataColumn>().Select(c => c.ColumnName)));
                foreach (DataRow row in t.Rows)
                    sb.AppendLine("  " + string.Join(" | ", row.ItemArray.Select(v => UmaLinha((string)v))));
            }
            return sb.ToString();
        }

        private static string UmaLinha(string texto)
        {
            if (texto == null)
                return string.Empty;
            return texto.Replace("\r\n", " / ").Replace('\n', ' ').Replace('\r', ' ');
        }
    }
}
