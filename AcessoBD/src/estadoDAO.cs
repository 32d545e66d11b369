/*
 * Reads and writes rows of the estado table through clsAcessoDados, always with MySQL commands
 * whose values are bound as ?-named parameters. The constructor gives the base class the table
 * name, two of its column names and a select list with readable headers. retornaEstadoID loads one
 * row by a numeric id. Save chooses between update and insert by whether the object already has an
 * Id, and after an insert it writes the generated key back onto the object.
 */
using System;
using System.Data;
using BLL;
using MySql.Data.MySqlClient;

namespace AcessoBD
{
    /// <summary>
    /// Aliquotas de ICMS por UF (tabela estado).
    /// </summary>
    public class estadoDAO : clsNegocios
    {
        public estadoDAO()
            : base("estado", "id", "uf")
        {
            // The select list gives each column a display header, so 'icms_interno' reads as 'ICMS
            // Interno'.
            colunas = "id as Codigo, uf as UF, icms_interestadual as 'ICMS Interestadual', icms_interno as 'ICMS Interno'";
        }

        public static estado retornaEstadoID(string id)
        {
            int codigo;
            // A null, blank or non-numeric id returns null without running a query; " 12 " is
            // trimmed and looks up 12.
            if (!int.TryParse((id ?? string.Empty).Trim(), out codigo))
                return null;

            MySqlCommand cmd = new MySqlCommand() { CommandText = "select * from estado where id = ?Id" };
            cmd.Parameters.AddWithValue("?Id", codigo);
            DataTable dt = clsAcessoDados.executar(cmd);
            // Only the first row is used, and no row gives null.
            return dt.Rows.Count > 0 ? estado.retornaEstado(dt.Rows[0]) : null;
        }

        /// <summary>
        /// Atualiza o estado pelo Id; sem Id insere e preenche o Id.
        /// </summary>
        public static void Save(estado objEstado)
        {
            MySqlCommand cmd = new MySqlCommand();
            if (objEstado.Id > 0)
                cmd.CommandText = "update estado set uf = ?Uf, icms_interestadual = ?IcmsInterestadual, icms_interno = ?IcmsInterno where id = ?Id";
            else
                cmd.CommandText = "insert into estado (uf, icms_interestadual, icms_interno) values (?Uf, ?IcmsInterestadual, ?IcmsInterno)";
            // ?Id is bound in both cases, but the insert text never refers to it.
            cmd.Parameters.AddWithValue("?Id", objEstado.Id);
            cmd.Parameters.AddWithValue("?Uf", objEstado.Uf ?? string.Empty);
            cmd.Parameters.AddWithValue("?IcmsInterestadual", objEstado.Icms_interestadual);
            cmd.Parameters.AddWithValue("?IcmsInterno", objEstado.Icms_interno);
            clsAcessoDados.executaStoredProcedure(cmd);

            // After an insert the new key is copied back, so a second Save of the same object
            // updates the row instead of inserting another.
            if (objEstado.Id == 0)
                objEstado.Id = (int)cmd.LastInsertedId;
        }
    }
}
