// Stand-in for the ObjectListView library (BrightIdeasSoftware): a column that takes its value
// from the row's model object.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace BrightIdeasSoftware
{
    public delegate string AspectToStringConverterDelegate(object value);

    public class OLVColumn : ColumnHeader
    {
        private HorizontalAlignment? headerTextAlign;
        private readonly Dictionary<Type, Func<object, object>> leitores = new Dictionary<Type, Func<object, object>>();
        private string aspectName;

        /// <summary>
        /// Name of a property, field or parameterless method of the model object (e.g.
        /// "get_iItemPdv_Num") whose value fills the cell; empty leaves the cell without a value.
        /// </summary>
        public string AspectName
        {
            get { return aspectName; }
            set
            {
                aspectName = value;
                leitores.Clear();
            }
        }

        /// <summary>
        /// Turns the aspect value into the cell text; without it the value's ToString is shown.
        /// </summary>
        public AspectToStringConverterDelegate AspectToStringConverter { get; set; }

        /// <summary>
        /// Space kept around the cell text: X left, Y top, Width right, Height bottom.
        /// </summary>
        public Rectangle? CellPadding { get; set; }

        /// <summary>
        /// The cell text wraps over several lines instead of being cut with an ellipsis.
        /// </summary>
        public bool WordWrap { get; set; }

        /// <summary>
        /// Kept as the designer sets it; this list neither groups nor sorts rows.
        /// </summary>
        public bool Groupable { get; set; } = true;

        /// <summary>
        /// Kept as the designer sets it; this list neither groups nor sorts rows.
        /// </summary>
        public bool Sortable { get; set; } = true;

        /// <summary>
        /// Alignment of the header text; the cells' TextAlign when not set.
        /// </summary>
        public HorizontalAlignment HeaderTextAlign
        {
            get { return headerTextAlign ?? TextAlign; }
            set { headerTextAlign = value; }
        }

        internal bool cabecalhoComoCelulas
        {
            get { return headerTextAlign == null || headerTextAlign == TextAlign; }
        }

        internal object valor(object modelo)
        {
            if (modelo == null || string.IsNullOrEmpty(aspectName))
                return null;

            Func<object, object> leitor;
            if (!leitores.TryGetValue(modelo.GetType(), out leitor))
            {
                leitor = criaLeitor(modelo.GetType());
                leitores[modelo.GetType()] = leitor;
            }
            return leitor(modelo);
        }

        internal string texto(object valor)
        {
            if (AspectToStringConverter != null)
                return AspectToStringConverter(valor) ?? string.Empty;
            return valor == null ? string.Empty : valor.ToString();
        }

        private Func<object, object> criaLeitor(Type tipo)
        {
            string nome = aspectName;
            PropertyInfo propriedade = tipo.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .FirstOrDefault(p => p.Name == nome && p.CanRead && p.GetIndexParameters().Length == 0);
            if (propriedade != null)
                return m => propriedade.GetValue(m, null);

            FieldInfo campo = tipo.GetField(nome, BindingFlags.Public | BindingFlags.Instance);
            if (campo != null)
                return m => campo.GetValue(m);

            MethodInfo metodo = tipo.GetMethods(BindingFlags.Public | BindingFlags.Instance)
                .FirstOrDefault(x => x.Name == nome && x.GetParameters().Length == 0 && x.ReturnType != typeof(void));
            if (metodo != null)
                return m => metodo.Invoke(m, null);

            // As the library does, a name that matches nothing shows the problem in the cell.
            string erro = string.Format("'{0}' is not a parameter-less method, property or field of type '{1}'", nome, tipo);
            return m => erro;
        }
    }
}
