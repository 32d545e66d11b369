/*
 * Reads and writes settings in the parametros table, keyed by cod_param and numero; a numero of 0
 * in this API stands for a NULL numero, which marks a setting shared by all machines. The
 * setConfigSistema and gravaConfig* wrappers all call setConfigMaquina, which replaces a setting
 * by deleting and then inserting it in one command. Reads go through clsAcessoDados and return
 * either one string or DataTables joined with the maquinas table. verificaCaixaDuplicado checks
 * the cod_param 7 rows and throws when two machines share a caixa number.
 */
using BLL;
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Data;

namespace AcessoBD
{
    public class configDAO
    {
        public static class ChaveConfig { public const int UltimoEventoEnviadoNuvem = 26; } //cod_param em parametros
        /// <summary>
        /// grava config para todas as máquinas
        /// </summary>
        public static void setConfigSistema(int param, string config)
        {
            setConfigMaquina(0, param, config);            
        }


        public static void setConfigMaquina(decimal numero, int param, string config, MySqlConnection conn = null)
        {
            // Maps numero 0 to "is null" so the DELETE hits the shared row; for example, numero 5
            // gives "= 5".
            string maquina = numero == 0 ? "is null" : "= " + numero;

            var cmd = new MySqlCommand();
            cmd.CommandText = "DELETE FROM parametros WHERE cod_param = " + param.ToString() + " and numero " + maquina;
            // A null or empty config runs only the DELETE, so saving an empty value removes the
            // setting. The INSERT's IF turns numero 0 back into NULL, and its positional values
            // follow the order numero, cod_param, desc_param.
            if (!String.IsNullOrEmpty(config))
                cmd.CommandText += ";INSERT INTO parametros VALUES(if(" + numero.ToString() + " = 0, null, " + numero.ToString() + "), " + param.ToString() + " , ?Config);";
            // The parameter is added even when there is no INSERT to use it.
            cmd.Parameters.AddWithValue("?Config", config);
            // The DELETE and INSERT go in one command text, on conn when one is given.
            clsAcessoDados.executaStoredProcedure(cmd, conn);
        }
        

        public static string getConfigSistema(int cod_param)
        {
            return getConfigSistema(cod_param, null);
        }
        /// <summary>
        /// No rows and an empty or NULL desc_param both return an empty string, because IFNULL maps
        /// NULL to ''.
        /// </summary>
        public static string getConfigSistema(int cod_param, MySqlConnection conn)
        {
            // No machine filter, but when both global and per-machine rows exist, the global row
            // (NULL numero) is ordered first.
            DataTable tab = clsAcessoDados.executarCon("SELECT IFNULL(desc_param, '') FROM parametros WHERE cod_param = " + cod_param.ToString() + " ORDER BY numero IS NULL DESC", conn);

            if (tab.Rows.Count > 0)
                return tab.Rows[0][0].ToString();

            return string.Empty;
        }

        /// <summary>
        /// atenção deleta todas as configurações para esta máquina
        /// </summary>
        public static void deletaConfigMaquina(decimal maq)
        {
            // Removes this machine's parametros rows, except cod_param 3 and codes of 120 and
            // above, then deletes its maquinas row.
            clsAcessoDados.executar("delete from parametros where numero = " + maq.ToString() + " and cod_param != 3 and cod_param < 120;delete from maquinas where numero = " + maq.ToString());
        }


        
        /// <summary>
        /// grava config para todas as máquinas
        /// </summary>
        public static void gravaConfigSistema(int param, string config)
        {
            configDAO.setConfigMaquina(0, param, config);
        }
        public static void gravaConfigSistema(int param, string config, MySqlConnection conn)
        {
            configDAO.setConfigMaquina(0, param, config, conn);
        }

      

        /// <summary>
        /// grava config para a máquina 
        /// </summary>
        public static void gravaConfigMaquina(decimal numero, int param, string config)
        {
            setConfigMaquina(numero, param, config);
        }


        /// <summary>
        /// verifica se o numero de caixa esta sendo usado.
        /// </summary>
        public static void verificaCaixaDuplicado()
        {
            DataTable tabx = clsAcessoDados.executar("SELECT numero, desc_param FROM parametros WHERE cod_param = 7");

            Dictionary<int, List<int>> dicCaixas = new Dictionary<int, List<int>>();
            for (int i = 0; i < tabx.Rows.Count; i++)
            {
                var maq = Convert.ToInt32(tabx.Rows[i][0].ToString());
                // The caixa number is the second space-separated token of desc_param; for example,
                // "Caixa 4" gives 4.
                string[] caixa = tabx.Rows[i][1].ToString().Split(' ');
                if (caixa[1] != string.Empty)
                {
                    int caixaNum = Convert.ToInt32(caixa[1]);
                    if (dicCaixas.ContainsKey(caixaNum))
                        dicCaixas[caixaNum].Add(maq);
                    else
                        dicCaixas.Add(caixaNum, new List<int>() { maq });
                }
            }

            string txt = string.Empty;
            // Only caixa numbers held by more than one machine add a line to the message. For
            // example, machines 1 and 2 both set to caixa 4 produce one line that lists "1, 2".
            foreach(var dic in dicCaixas)
            {
                if(dic.Value.Count > 1)
                    txt += string.Format("\r\nO número do caixa {0} está configurado nas máquinas {1}.", dic.Key, String.Join(", ", dic.Value));
            }

            if (txt.Length>0)
                throw new Exception("Caixas duplicados, o número do caixa precisa ser único!" + txt);
        }

        /// <summary>
        /// grava número do caixa, o MAC da maquina e o nome da Maquina
        /// </summary>
        public static void gravaMaquina(decimal numero, string MAC, string nome)
        {
            // MAC and nome are escaped before being placed inside quotes.
            clsAcessoDados.executar("insert into maquinas values(null, " + numero.ToString() + ",'" + escapa(MAC) + "','" + escapa(nome) + "')");
        }

      

        /// <summary>
        /// Carrega as configurações para uma maquina
        /// </summary>
        public static DataTable getConfigSistemaAll(string MAC)
        {
            // Returns the rows for this MAC, all shared rows, and every cod_param 3 and 15 row.
            // The machine's own rows sort first, then rows are ordered by cod_param.
            return clsAcessoDados.executar("select p.*, m.* from parametros p left join maquinas m on m.numero = p.numero where m.mac = '" + escapa(MAC) + "' or p.numero is null or p.cod_param in (3, 15) order by IF(m.mac = '" + escapa(MAC) + "', 0, 1), p.cod_param");
        }



        /// <summary>
        /// Carrega as configurações para uma maquina
        /// </summary>
        public static DataTable getConfigMaquina(decimal numero)
        {
            // cod_param 3 rows are left out here; they are read through getConfigImpressoras and
            // getConfigImpressora.
            return clsAcessoDados.executar("select p.*, m.* from parametros p left join maquinas m on m.numero = p.numero where m.numero = " + numero.ToString() + "  and p.cod_param <> 3");
        }

        public static List<maquina> getConfigMaquinas()
        {
           // Only machines numbered below 1000 are passed to maquina.getMaquinas.
           return maquina.getMaquinas(clsAcessoDados.executar("select * from maquinas where numero < 1000"));
        }



        /// <summary>
        /// Carrega AS IMPRESSORAS CONFIGURADAS
        /// </summary>
        public static DataTable getConfigImpressoras()
        {
            // Printer rows are the cod_param 3 rows, and numero identifies the printer, as in
            // getConfigImpressora.
            return clsAcessoDados.executar("select * from parametros where cod_param = 3 order by numero");
        }

        /// <summary>
        /// Carrega a impressora configurada
        /// </summary>
        public static DataTable getConfigImpressora(decimal imp)
        {
            return clsAcessoDados.executar("select * from parametros where cod_param = 3 and numero = " + imp.ToString());
        }

        private static string escapa(string valor)
        {
            // Null becomes an empty string, so callers always insert '' instead of failing. Other
            // values go through MySqlHelper.EscapeString.
            return valor == null ? string.Empty : MySqlHelper.EscapeString(valor);
        }

    }
}
