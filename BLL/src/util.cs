using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Xml;

namespace BLL
{
    public static class util
    {
        private static readonly CultureInfo invariante = CultureInfo.InvariantCulture;

        #region NUMEROS

        /// <summary>
        /// Rounds half away from zero: 13.005 gives 13.01 and 15.725 gives 15.73.
        /// </summary>
        public static decimal Arredondar(decimal valor, int casas)
        {
            return Math.Round(valor, casas, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// Cuts the extra places without rounding: 0.3339 with 3 places gives 0.333.
        /// </summary>
        public static decimal Truncar(decimal valor, int casas)
        {
            decimal fator = 1;
            for (int i = 0; i < casas; i++)
                fator *= 10;
            return Math.Truncate(valor * fator) / fator;
        }

        /// <summary>
        /// Reads a decimal typed with either separator. When both appear, the last one is the
        /// decimal separator: "1.234,50" and "1,234.50" give 1234.5. Empty text gives 0.
        /// </summary>
        public static decimal ConvertToDecimal(string valor)
        {
            if (string.IsNullOrWhiteSpace(valor))
                return 0;

            valor = valor.Trim();
            int ponto = valor.LastIndexOf('.');
            int virgula = valor.LastIndexOf(',');
            if (ponto >= 0 && virgula >= 0)
            {
                if (virgula > ponto)
                    valor = valor.Replace(".", string.Empty).Replace(',', '.');
                else
                    valor = valor.Replace(",", string.Empty);
            }
            else
                valor = valor.Replace(',', '.');

            return decimal.Parse(valor, NumberStyles.Number, invariante);
        }

        /// <summary>
        /// "1", "True" and any other non-zero number read as true; empty text and anything else
        /// read as false.
        /// </summary>
        public static bool Boolean(string valor)
        {
            if (string.IsNullOrWhiteSpace(valor))
                return false;

            valor = valor.Trim();
            bool b;
            if (bool.TryParse(valor, out b))
                return b;
            long n;
            if (long.TryParse(valor, NumberStyles.Integer, invariante, out n))
                return n != 0;
            return false;
        }

        /// <summary>
        /// DBNull and null read as false.
        /// </summary>
        public static bool Boolean(object valor)
        {
            if (valor == null || valor == DBNull.Value)
                return false;
            if (valor is bool)
                return (bool)valor;
            return Boolean(System.Convert.ToString(valor, invariante));
        }

        /// <summary>
        /// Text for the database and the XML files: point as decimal separator, no thousands
        /// separator, at least two places. 1234.5 gives "1234.50" and 0.125 gives "0.125".
        /// </summary>
        public static string FormtaBD(decimal valor)
        {
            return FormtaBD(valor, "0.00#####");
        }

        public static string FormtaBD(decimal valor, string formato)
        {
            return valor.ToString(formato, invariante);
        }

        /// <summary>
        /// Two places in the current culture, for the screen and the printouts.
        /// </summary>
        public static string FormataDecimal(decimal valor)
        {
            return valor.ToString("0.00");
        }

        public static bool stringIsNumber(string texto)
        {
            return !string.IsNullOrEmpty(texto) && texto.All(c => c >= '0' && c <= '9');
        }

        /// <summary>
        /// Keeps only the digits: "01.250" gives "01250".
        /// </summary>
        public static string stringNumber(string texto)
        {
            if (texto == null)
                return string.Empty;
            return new string(texto.Where(c => c >= '0' && c <= '9').ToArray());
        }

        /// <summary>
        /// Modulo 11 with weights 2 to 9 from the right, as in the NF-e access key. A remainder of
        /// 0 or 1 gives 0.
        /// </summary>
        public static int DigitoModulo11(string numero)
        {
            int soma = 0;
            int peso = 2;
            for (int i = numero.Length - 1; i >= 0; i--)
            {
                soma += (numero[i] - '0') * peso;
                peso = peso == 9 ? 2 : peso + 1;
            }
            int resto = soma % 11;
            return resto < 2 ? 0 : 11 - resto;
        }

        /// <summary>
        /// Check digit of a tab number, appended after it on the card: tab 123 gives "6", so the
        /// card reads 1236.
        /// </summary>
        public static string calculaDigitoComanda(int comanda)
        {
            return DigitoModulo11(comanda.ToString(invariante)).ToString(invariante);
        }

        /// <summary>
        /// GTIN-8, 12, 13 or 14, all digits. With verify the last digit must be the modulo 10
        /// check digit (weights 3 and 1 from the right).
        /// </summary>
        public static bool isEAN(string codigo, bool verify = false)
        {
            if (string.IsNullOrEmpty(codigo))
                return false;
            int tamanho = codigo.Length;
            if (tamanho != 8 && tamanho != 12 && tamanho != 13 && tamanho != 14)
                return false;
            if (!stringIsNumber(codigo))
                return false;
            if (!verify)
                return true;

            int soma = 0;
            for (int i = 0; i < tamanho - 1; i++)
            {
                int digito = codigo[tamanho - 2 - i] - '0';
                soma += digito * (i % 2 == 0 ? 3 : 1);
            }
            int dv = (10 - soma % 10) % 10;
            return dv == codigo[tamanho - 1] - '0';
        }

        #endregion

        #region DATAS

        public static string FormtaDataBD(DateTime data)
        {
            return data.ToString("yyyy-MM-dd", invariante);
        }

        /// <summary>
        /// Day, month and two-digit year: DateTime.MinValue gives "01/01/01".
        /// </summary>
        public static string FormtaDataTela(DateTime data)
        {
            return data.ToString("dd/MM/yy", invariante);
        }

        public static string FormtaDataHoraTela(DateTime data)
        {
            return data.ToString("dd/MM/yy HH:mm:ss", invariante);
        }

        /// <summary>
        /// A local date as ISO 8601 UTC text, e.g. "2024-05-01T13:00:00.000Z". Null, DBNull and
        /// unreadable values give null.
        /// </summary>
        public static string ConvertToUTC(object data)
        {
            if (data == null || data == DBNull.Value)
                return null;

            DateTime dt;
            if (data is DateTime)
                dt = (DateTime)data;
            else if (data is IConvertible && !(data is string))
                dt = System.Convert.ToDateTime(data, invariante);
            else if (!DateTime.TryParse(data.ToString(), out dt))
                return null;

            return dt.ToUniversalTime().ToString("yyyy-MM-dd'T'HH:mm:ss.fff'Z'", invariante);
        }

        #endregion

        #region TEXTO

        /// <summary>
        /// Removes the marks typed in documents, postcodes and phones: dots, dashes, slashes,
        /// brackets, spaces and the mask underscore. Null gives an empty string.
        /// </summary>
        public static string removeFormatacao(string texto)
        {
            if (texto == null)
                return string.Empty;
            return new string(texto.Where(c => c != '.' && c != '-' && c != '/' && c != '\\' && c != '(' && c != ')' && c != ' ' && c != '_').ToArray());
        }

        /// <summary>
        /// 11 digits as a CPF (000.000.000-00), 14 as a CNPJ (00.000.000/0000-00). Anything else
        /// is returned as it is.
        /// </summary>
        public static string formataCNPJ_CPF(string documento)
        {
            if (string.IsNullOrEmpty(documento))
                return string.Empty;

            string n = stringNumber(documento);
            if (n.Length == 11)
                return n.Substring(0, 3) + "." + n.Substring(3, 3) + "." + n.Substring(6, 3) + "-" + n.Substring(9, 2);
            if (n.Length == 14)
                return n.Substring(0, 2) + "." + n.Substring(2, 3) + "." + n.Substring(5, 3) + "/" + n.Substring(8, 4) + "-" + n.Substring(12, 2);
            return documento;
        }

        /// <summary>
        /// Phones as stored ("12 34567890") or typed with the country code ("+55 11 98765-4321")
        /// are shown as (12) 3456-7890 and (11) 98765-4321. Text that is not a phone is returned
        /// trimmed.
        /// </summary>
        public static string FormataTelefone(string telefone)
        {
            if (string.IsNullOrWhiteSpace(telefone))
                return string.Empty;

            string n = stringNumber(telefone);
            if (n.Length > 11 && n.Length <= 13 && n.StartsWith("55"))
                n = n.Substring(2);

            if (n.Length == 11 && n.StartsWith("0"))
                return n.Substring(0, 4) + " " + n.Substring(4, 3) + " " + n.Substring(7);

            switch (n.Length)
            {
                case 8:
                    return n.Substring(0, 4) + "-" + n.Substring(4);
                case 9:
                    return n.Substring(0, 5) + "-" + n.Substring(5);
                case 10:
                    return "(" + n.Substring(0, 2) + ") " + n.Substring(2, 4) + "-" + n.Substring(6);
                case 11:
                    return "(" + n.Substring(0, 2) + ") " + n.Substring(2, 5) + "-" + n.Substring(7);
                default:
                    return telefone.Trim();
            }
        }

        /// <summary>
        /// The 44 digits of an access key in groups of four.
        /// </summary>
        public static string formataChaveConsulta(string chave)
        {
            if (string.IsNullOrEmpty(chave))
                return string.Empty;

            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < chave.Length; i += 4)
            {
                if (sb.Length > 0)
                    sb.Append(' ');
                sb.Append(chave.Substring(i, Math.Min(4, chave.Length - i)));
            }
            return sb.ToString();
        }

        /// <summary>
        /// Text before (antes) or after the first separator: "1234-5" gives "1234" and "5". With
        /// no separator the whole text is before it and nothing after.
        /// </summary>
        public static string getAntesDepois(string texto, char separador, bool antes)
        {
            if (string.IsNullOrEmpty(texto))
                return string.Empty;

            int i = texto.IndexOf(separador);
            if (i < 0)
                return antes ? texto : string.Empty;
            return antes ? texto.Substring(0, i) : texto.Substring(i + 1);
        }

        /// <summary>
        /// A slice that never throws: a start past the end gives an empty string and a short text
        /// gives what is left.
        /// </summary>
        public static string Substring(ref string texto, int inicio, int tamanho)
        {
            if (texto == null || inicio >= texto.Length)
                return string.Empty;
            return texto.Substring(inicio, Math.Min(tamanho, texto.Length - inicio));
        }

        /// <summary>
        /// Accented letters become plain letters: "Pão de Açúcar" gives "Pao de Acucar".
        /// </summary>
        public static string replaceAccents(string texto)
        {
            if (texto == null)
                return string.Empty;

            string decomposto = texto.Normalize(NormalizationForm.FormD);
            StringBuilder sb = new StringBuilder(decomposto.Length);
            foreach (char c in decomposto)
            {
                if (CharUnicodeInfo.GetUnicodeCategory(c) != UnicodeCategory.NonSpacingMark)
                    sb.Append(c);
            }
            return sb.ToString().Normalize(NormalizationForm.FormC);
        }

        /// <summary>
        /// acentos replaces accented letters, especiais drops everything that is not a letter, a
        /// digit or a space, espacos drops the spaces.
        /// </summary>
        public static string getStringNoAccents(string texto, bool acentos, bool especiais, bool espacos)
        {
            if (texto == null)
                return string.Empty;

            string s = acentos ? replaceAccents(texto) : texto;
            if (especiais)
                s = new string(s.Where(c => char.IsLetterOrDigit(c) || c == ' ').ToArray());
            if (espacos)
                s = s.Replace(" ", string.Empty);
            return s;
        }

        /// <summary>
        /// Text accepted in NF-e fields and file names: no accents, only printable ASCII, line
        /// breaks and tabs as single spaces. "Nº" becomes "No".
        /// </summary>
        public static string getStringNFe(string texto)
        {
            if (string.IsNullOrEmpty(texto))
                return string.Empty;

            string s = replaceAccents(texto);
            StringBuilder sb = new StringBuilder(s.Length);
            bool espaco = false;
            foreach (char c in s)
            {
                char ch = c;
                if (ch == 'º' || ch == '°')
                    ch = 'o';
                else if (ch == 'ª')
                    ch = 'a';
                else if (char.IsWhiteSpace(ch) || char.IsControl(ch))
                    ch = ' ';

                if (ch < ' ' || ch > '~')
                    continue;
                if (ch == ' ' && espaco)
                    continue;
                espaco = ch == ' ';
                sb.Append(ch);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Removes emoji and pictographic symbols (surrogate pairs, dingbats, variation selectors
        /// and joiners). Accented letters stay. Null stays null.
        /// </summary>
        public static string getStringNoEmoj(this string texto)
        {
            if (string.IsNullOrEmpty(texto))
                return texto;

            StringBuilder sb = new StringBuilder(texto.Length);
            foreach (char c in texto)
            {
                if (char.IsSurrogate(c))
                    continue;
                if ((c >= '\u2300' && c <= '\u23FF') ||
                    (c >= '\u2600' && c <= '\u27BF') ||
                    (c >= '\u2B00' && c <= '\u2BFF') ||
                    (c >= '\uFE00' && c <= '\uFE0F') ||
                    c == '\u200D' || c == '\u20E3')
                    continue;
                sb.Append(c);
            }
            return sb.ToString();
        }

        /// <summary>
        /// True when a '|' list holds anything besides the separators: "|K1" does, "|" does not.
        /// </summary>
        public static bool containsData(string texto)
        {
            return !string.IsNullOrEmpty(texto) && !string.IsNullOrWhiteSpace(texto.Replace("|", string.Empty));
        }

        /// <summary>
        /// A '|' list of records whose fields are separated by ';': "|01;10.00|03;5.00;Visa"
        /// gives {"01","10.00"} and {"03","5.00","Visa"}. Empty records are skipped.
        /// </summary>
        public static List<string[]> getDataArray(string texto)
        {
            List<string[]> lista = new List<string[]>();
            if (string.IsNullOrEmpty(texto))
                return lista;

            foreach (string registro in texto.Split('|'))
            {
                if (string.IsNullOrWhiteSpace(registro))
                    continue;
                lista.Add(registro.Split(';'));
            }
            return lista;
        }

        /// <summary>
        /// The messages of the exception and of its inner exceptions, one per line, without
        /// repeats.
        /// </summary>
        public static string ExceptionString(Exception ex)
        {
            List<string> mensagens = new List<string>();
            for (Exception e = ex; e != null; e = e.InnerException)
            {
                if (!string.IsNullOrEmpty(e.Message) && !mensagens.Contains(e.Message))
                    mensagens.Add(e.Message);
            }
            return string.Join("\r\n", mensagens);
        }

        /// <summary>
        /// The HTTP status of the first WebException with a response in the chain, or null when
        /// there is none (no connection, timeout).
        /// </summary>
        public static HttpStatusCode? HTTPStatusCode(Exception ex)
        {
            for (Exception e = ex; e != null; e = e.InnerException)
            {
                WebException w = e as WebException;
                HttpWebResponse resposta = w?.Response as HttpWebResponse;
                if (resposta != null)
                    return resposta.StatusCode;
            }
            return null;
        }

        /// <summary>
        /// Public string fields and properties that are null become "".
        /// </summary>
        public static void NullToEmpty(object obj)
        {
            if (obj == null)
                return;

            foreach (PropertyInfo p in obj.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (p.PropertyType == typeof(string) && p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0 && p.GetValue(obj, null) == null)
                    p.SetValue(obj, string.Empty, null);
            }
            foreach (FieldInfo f in obj.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (f.FieldType == typeof(string) && !f.IsInitOnly && f.GetValue(obj) == null)
                    f.SetValue(obj, string.Empty);
            }
        }

        #endregion

        #region SQL

        /// <summary>
        /// A list for an SQL IN clause: "(1,2,3)". Text is quoted ("('a','b')"); an empty list
        /// gives "(null)", which matches nothing.
        /// </summary>
        public static string getIDs<T>(List<T> ids)
        {
            if (ids == null || ids.Count == 0)
                return "(null)";
            return "(" + string.Join(",", ids.Select(i => valorSQL(i))) + ")";
        }

        /// <summary>
        /// The keys of the objects as an SQL IN list, as in getIDs.
        /// </summary>
        public static string getIDsICodigo<T>(List<T> objetos) where T : iCodigo
        {
            return getIDs(objetos.Select(o => o.getCodigo()).ToList());
        }

        /// <summary>
        /// The distinct non-null values of the column separated by commas, text quoted: "1,2,3".
        /// </summary>
        public static string getAggregate(DataColumn coluna)
        {
            return string.Join(",", valoresColuna(coluna).Select(v => valorSQL(v)).Distinct());
        }

        private static string valorSQL(object valor)
        {
            if (valor == null || valor == DBNull.Value)
                return "null";
            if (valor is string || valor is char || valor is Guid)
                return "'" + valor.ToString().Replace("\\", "\\\\").Replace("'", "''") + "'";
            if (valor is bool)
                return (bool)valor ? "1" : "0";
            if (valor is DateTime)
                return "'" + ((DateTime)valor).ToString("yyyy-MM-dd HH:mm:ss", invariante) + "'";
            IFormattable f = valor as IFormattable;
            return f != null ? f.ToString(null, invariante) : "'" + valor.ToString().Replace("\\", "\\\\").Replace("'", "''") + "'";
        }

        #endregion

        #region DATATABLE

        /// <summary>
        /// True when the column is missing or holds null/DBNull. With vazio, empty or blank text
        /// also counts as null.
        /// </summary>
        public static bool CellIsNull(DataRow row, string coluna, bool vazio = false)
        {
            if (row == null || !row.Table.Columns.Contains(coluna))
                return true;
            return CellIsNull(row[coluna], vazio);
        }

        public static bool CellIsNull(object valor, bool vazio = false)
        {
            if (valor == null || valor == DBNull.Value)
                return true;
            return vazio && string.IsNullOrWhiteSpace(valor.ToString());
        }

        /// <summary>
        /// Writes the value (null as DBNull) into the cell when CellIsNull holds for it.
        /// </summary>
        public static void setCellIfNull(object valor, DataRow row, string coluna, bool vazio = false)
        {
            if (row.Table.Columns.Contains(coluna) && CellIsNull(row, coluna, vazio))
                row[coluna] = valor ?? DBNull.Value;
        }

        /// <summary>
        /// The cell as text; a missing column or null gives "".
        /// </summary>
        public static string getString(DataRow row, string coluna)
        {
            if (CellIsNull(row, coluna))
                return string.Empty;
            return System.Convert.ToString(row[coluna], invariante);
        }

        /// <summary>
        /// The distinct non-null values of the column in row order, converted to T.
        /// </summary>
        public static List<T> getColumnDistinct<T>(DataColumn coluna)
        {
            List<T> lista = new List<T>();
            HashSet<T> vistos = new HashSet<T>();
            foreach (object valor in valoresColuna(coluna))
            {
                T v = valor is T ? (T)valor : (T)System.Convert.ChangeType(valor, typeof(T), invariante);
                if (vistos.Add(v))
                    lista.Add(v);
            }
            return lista;
        }

        private static IEnumerable<object> valoresColuna(DataColumn coluna)
        {
            foreach (DataRow row in coluna.Table.Rows)
            {
                if (row.RowState == DataRowState.Deleted)
                    continue;
                object valor = row[coluna];
                if (valor != null && valor != DBNull.Value)
                    yield return valor;
            }
        }

        /// <summary>
        /// Inner join: each row of esquerda with each row of direita whose colunaDireita equals its
        /// colunaEsquerda. The result keeps the left columns and adds the right ones named prefixo
        /// + name ("n.id"). Keys are compared as numbers when both read as numbers, so 1012100 and
        /// "01012100" match; rows with a null key are left out.
        /// </summary>
        public static DataTable JoinDataTable(DataTable esquerda, DataTable direita, string colunaEsquerda, string colunaDireita, string prefixo)
        {
            DataTable resultado = new DataTable(esquerda.TableName);
            foreach (DataColumn c in esquerda.Columns)
                resultado.Columns.Add(c.ColumnName, c.DataType);
            foreach (DataColumn c in direita.Columns)
                resultado.Columns.Add(prefixo + c.ColumnName, c.DataType);

            Dictionary<string, List<DataRow>> indice = new Dictionary<string, List<DataRow>>();
            foreach (DataRow row in direita.Rows)
            {
                if (row.RowState == DataRowState.Deleted)
                    continue;
                string chave = chaveJoin(row[colunaDireita]);
                if (chave == null)
                    continue;
                List<DataRow> rows;
                if (!indice.TryGetValue(chave, out rows))
                    indice[chave] = rows = new List<DataRow>();
                rows.Add(row);
            }

            foreach (DataRow row in esquerda.Rows)
            {
                if (row.RowState == DataRowState.Deleted)
                    continue;
                string chave = chaveJoin(row[colunaEsquerda]);
                List<DataRow> rows;
                if (chave == null || !indice.TryGetValue(chave, out rows))
                    continue;
                foreach (DataRow r in rows)
                    resultado.Rows.Add(row.ItemArray.Concat(r.ItemArray).ToArray());
            }
            return resultado;
        }

        private static string chaveJoin(object valor)
        {
            if (valor == null || valor == DBNull.Value)
                return null;
            string texto = System.Convert.ToString(valor, invariante).Trim();
            decimal numero;
            if (decimal.TryParse(texto, NumberStyles.Number, invariante, out numero))
                return numero.ToString("0.##########", invariante);
            return texto;
        }

        #endregion

        #region JSON

        /// <summary>
        /// Newtonsoft serialization; indent for files meant to be read. Reference loops are
        /// skipped.
        /// </summary>
        public static string JSONserialize(object obj, bool indent = false)
        {
            return JsonConvert.SerializeObject(obj, indent ? Newtonsoft.Json.Formatting.Indented : Newtonsoft.Json.Formatting.None,
                new JsonSerializerSettings { ReferenceLoopHandling = ReferenceLoopHandling.Ignore });
        }

        /// <summary>
        /// Fills the existing object (or appends to the existing list) from the JSON text.
        /// </summary>
        public static void JSONpopulate(string json, object target)
        {
            JsonConvert.PopulateObject(json, target);
        }

        /// <summary>
        /// The text as a quoted, escaped JSON string: a"b gives "a\"b".
        /// </summary>
        public static string JSONString(string texto)
        {
            return JsonConvert.ToString(texto ?? string.Empty);
        }

        #endregion

        #region XML / SAT / SITEF

        /// <summary>
        /// Inner text of the node at xpath, or "" when there is no such node.
        /// </summary>
        public static string getNodeText(XmlNode node, string xpath, XmlNamespaceManager nsmgr = null)
        {
            XmlNode n = nsmgr == null ? node.SelectSingleNode(xpath) : node.SelectSingleNode(xpath, nsmgr);
            return n == null ? string.Empty : n.InnerText;
        }

        /// <summary>
        /// A value of the CF-e XML ("10.50"); empty text gives 0.
        /// </summary>
        public static decimal SAT_convertDecimal(string valor)
        {
            if (string.IsNullOrWhiteSpace(valor))
                return 0;
            return decimal.Parse(valor, NumberStyles.Number, invariante);
        }

        /// <summary>
        /// A value in the CF-e XML form, two places with a point: 0 gives "0.00".
        /// </summary>
        public static string SAT_convertString(decimal valor)
        {
            return valor.ToString("0.00", invariante);
        }

        /// <summary>
        /// A CF-e date (yyyyMMddHHmmss) or an NF-e date with offset (2024-05-01T10:20:30-03:00)
        /// as dd/MM/yyyy HH:mm:ss, in the clock time written in the XML.
        /// </summary>
        public static string SAT_convertDatetime(string data)
        {
            if (string.IsNullOrWhiteSpace(data))
                return string.Empty;

            DateTime dt;
            if (DateTime.TryParseExact(data.Trim(), "yyyyMMddHHmmss", invariante, DateTimeStyles.None, out dt))
                return dt.ToString("dd/MM/yyyy HH:mm:ss", invariante);
            DateTimeOffset dto;
            if (DateTimeOffset.TryParse(data.Trim(), invariante, DateTimeStyles.None, out dto))
                return dto.DateTime.ToString("dd/MM/yyyy HH:mm:ss", invariante);
            return data;
        }

        /// <summary>
        /// The value of a field returned by CliSiTef, or "" when the field did not come.
        /// </summary>
        public static string SiTEF_Campo(Dictionary<int, string> campos, int campo)
        {
            string valor;
            if (campos != null && campos.TryGetValue(campo, out valor) && valor != null)
                return valor;
            return string.Empty;
        }

        #endregion

        #region IMAGENS E CORES

        /// <summary>
        /// The image bytes in its own format when it has an encoder (JPEG stays JPEG), otherwise
        /// PNG. Null gives null.
        /// </summary>
        public static byte[] imageToByteArray(Image imagem)
        {
            if (imagem == null)
                return null;

            ImageFormat formato = ImageCodecInfo.GetImageEncoders().Any(c => c.FormatID == imagem.RawFormat.Guid) ? imagem.RawFormat : ImageFormat.Png;
            using (MemoryStream ms = new MemoryStream())
            {
                imagem.Save(ms, formato);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Null or empty bytes give null. The stream stays open for the life of the image, as
        /// GDI+ requires.
        /// </summary>
        public static Image byteArrayToImage(byte[] bytes)
        {
            if (bytes == null || bytes.Length == 0)
                return null;
            return Image.FromStream(new MemoryStream(bytes));
        }

        /// <summary>
        /// A copy that fits in largura x altura keeping the proportions.
        /// </summary>
        public static Image scaleImage(Image imagem, int largura, int altura)
        {
            double fator = Math.Min((double)largura / imagem.Width, (double)altura / imagem.Height);
            int w = Math.Max(1, (int)(imagem.Width * fator));
            int h = Math.Max(1, (int)(imagem.Height * fator));

            Bitmap nova = new Bitmap(w, h);
            using (Graphics g = Graphics.FromImage(nova))
            {
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                g.DrawImage(imagem, 0, 0, w, h);
            }
            return nova;
        }

        /// <summary>
        /// PNG as base64, for data: URLs. Null gives "".
        /// </summary>
        public static string ImageToBase64(Image imagem)
        {
            if (imagem == null)
                return string.Empty;
            using (MemoryStream ms = new MemoryStream())
            {
                imagem.Save(ms, ImageFormat.Png);
                return System.Convert.ToBase64String(ms.ToArray());
            }
        }

        /// <summary>
        /// An image embedded in the assembly, by its manifest name ("CTRL.img.erro.png").
        /// </summary>
        public static Bitmap ImageFromResource(Assembly assembly, string nome)
        {
            using (Stream stream = assembly.GetManifestResourceStream(nome))
            {
                if (stream == null)
                    throw new ArgumentException("Imagem " + nome + " não encontrada em " + assembly.GetName().Name + ".");
                using (Image imagem = Image.FromStream(stream))
                    return new Bitmap(imagem);
            }
        }

        /// <summary>
        /// Colour used when nothing is chosen.
        /// </summary>
        public static Color getColorDefault()
        {
            return ColorTranslator.FromHtml("#FFEECC");
        }

        /// <summary>
        /// A stored colour, either an ARGB number ("-4352") or HTML text ("#FFEECC", "Red").
        /// Empty or unreadable text gives padrao.
        /// </summary>
        public static Color getColor(string cor, Color padrao)
        {
            if (string.IsNullOrWhiteSpace(cor))
                return padrao;

            int argb;
            if (int.TryParse(cor.Trim(), NumberStyles.Integer, invariante, out argb))
                return Color.FromArgb(argb);
            try
            {
                return ColorTranslator.FromHtml(cor.Trim());
            }
            catch (Exception)
            {
                return padrao;
            }
        }

        public static Color getColor(string cor, string padrao)
        {
            return getColor(cor, ColorTranslator.FromHtml(padrao));
        }

        /// <summary>
        /// "#RRGGBB", the alpha left out.
        /// </summary>
        public static string ColorToHex(Color cor)
        {
            return "#" + cor.R.ToString("X2") + cor.G.ToString("X2") + cor.B.ToString("X2");
        }

        /// <summary>
        /// The ARGB number as text, the form stored for product colours.
        /// </summary>
        public static string ColorToInt(Color cor)
        {
            return cor.ToArgb().ToString(invariante);
        }

        #endregion
    }
}
