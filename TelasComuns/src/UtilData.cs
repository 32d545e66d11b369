/*
 * Binds a ComboBox to a list, a BindingSource or a DataTable. Every overload ends in the object
 * version, which sets the data source and then names the value and display members.
 */
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using BLL;

namespace TelasComuns
{
    public class UtilData
    {
        /// <summary>
        /// Cedente items show Nome_c and use Cod_c as the selected value.
        /// </summary>
        public static void setComboBoxDataSource_Cedente(ComboBox comboBox, List<cedente> listCedente)
        {
            setComboBoxDataSource(comboBox, new BindingSource { DataSource = listCedente }, "Cod_c", "Nome_c");
        }

        public static void setComboBoxDataSource<T>(ComboBox comboBox, List<T> list, string value, string display)
        {
            setComboBoxDataSource(comboBox, new BindingSource { DataSource = list }, value, display);
        }

        public static void setComboBoxDataSource<T>(ComboBox comboBox, DataTable dataTable, string value, string display)
        {
            setComboBoxDataSource(comboBox, (object)dataTable, value, display);
        }

        /// <summary>
        /// value and display must name properties or columns of the source items.
        /// </summary>
        public static void setComboBoxDataSource(ComboBox comboBox, object dataSource, string value, string display)
        {
            comboBox.DataSource = dataSource;
            comboBox.ValueMember = value;
            comboBox.DisplayMember = display;
        }
    }
}
