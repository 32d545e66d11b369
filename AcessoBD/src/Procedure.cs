/*
 * Wraps a MySqlCommand of type StoredProcedure. Callers add named input, output and in-out
 * parameters, pass cmd to the executor, then read outputs back through Get using the same names.
 * ToString renders the command as call text showing the parameters' current values.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using MySql.Data;
using MySql.Data.MySqlClient;
using BLL;

namespace AcessoBD
{
    public class Procedure
    {
        private MySqlCommand _cmd;

        public MySqlCommand cmd
        {
            get { return _cmd; }
            set { _cmd = value; }
        }

        public Procedure(string name)
        {
            cmd = new MySqlCommand(name);
            cmd.CommandType = CommandType.StoredProcedure;
        }

        /// <summary>
        /// Sends the code of an iCodigo object. Null sends a SQL null, and an int or long code is
        /// added as that type. A code of any other type adds no parameter at all.
        /// </summary>
        public void AddInCod(string name, iCodigo obj)
        {
            if (obj == null)
            {
                AddIn(name, null);
                return;
            }
            object value = obj.getCodigo();
            if (value is int)
                AddIn(name, (int)value);
            else if (value is long)
                AddIn(name, (long)value);
        }
        /// <summary>
        /// AddWithValue lets the provider infer the type from val; the direction is then set by
        /// looking the parameter up by name.
        /// </summary>
        public void AddIn(String name, object val)
        {
            cmd.Parameters.AddWithValue(name, val);
            cmd.Parameters[name].Direction = ParameterDirection.Input;
        }

        /// <summary>
        /// Output parameters carry only a type; their value is filled after execution.
        /// </summary>
        public void AddOut(String name, MySqlDbType typ)
        {
            cmd.Parameters.Add(new MySqlParameter(name, typ));
            cmd.Parameters[name].Direction = ParameterDirection.Output;
        }

        public void AddInOut(String name, object val)
        {
            cmd.Parameters.AddWithValue(name, val);
            cmd.Parameters[name].Direction = ParameterDirection.InputOutput;
        }

        /// <summary>
        /// Returns whatever the provider stored in the parameter after execution, or null when
        /// Value is null.
        /// </summary>
        public object Get(string name)
        {
            if (cmd.Parameters[name].Value != null)
                return cmd.Parameters[name].Value;
            return null;
        }

        public override string ToString()
        {
            StringBuilder str = new StringBuilder();
            str.Append("set @msg = '';\r\n");
            str.Append("call ");
            str.Append(_cmd.CommandText);
            str.Append("(");
            foreach (MySqlParameter param in _cmd.Parameters)
            {
                if (param.Value == null)
                    str.Append("null");
                else if (param.Value is DateTime)
                {
                    str.Append("'");
                    str.Append(FormataBD.DataHora((DateTime) param.Value));
                    str.Append("'");
                }
                else if (param.Value is decimal)
                    str.Append(FormataBD.Decimal((decimal)param.Value));
                else if (param.Value is string)
                {
                    str.Append("'");
                    str.Append(param.Value.ToString());
                    str.Append("'");
                }
                else
                    str.Append(param.Value.ToString());
                // Each parameter is followed by a comma and a space; the two characters after the
                // last one are trimmed below.
                str.Append(", ");
            }
            str.Length -= 2;
            str.Append(")");
            return str.ToString();
        }
    }
}
