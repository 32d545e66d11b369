/*
 * Reads and writes rows of the moeda table, turning each row into a moeda object through
 * moeda.retornaUm. Lookups by code or by description return the first matching row, or null when
 * nothing matches. Insert and Update write the same fields, and Insert then copies the generated
 * key back onto the object.
 */
using System;
using System.Collections.Generic;
using System.Data;
using BLL;
using MySql.Data.MySqlClient;


namespace AcessoBD
{
    public class moedaDAO : clsNegocios
    {
        public moedaDAO()
            : base("moeda", "cod_moeda", "desc_moeda")
        {
            // Listing columns with display aliases. The ativo flag shows as 'Ativo' when it is 1
            // and as an empty string otherwise.
            colunas = "cod_moeda as Codigo, desc_moeda as Moeda, cod_sat as SAT, sitef_funcao as Funcao, alteracao as 'Alteracao %', if(ativo = 1, 'Ativo', '') as Ativo";
        }

        public static List<moeda> retornaMoedas()
        {
            DataTable tabela = clsAcessoDados.executar("select * from moeda");
            List<moeda> moedas = new List<moeda>();

            foreach (DataRow dr in tabela.Rows)
            {
                moedas.Add(moeda.retornaUm(dr));
            }


            return moedas;
        }

        public static moeda retornaMoeda(string codigo)
        {
            // codigo is placed unquoted, so it must be numeric text. An empty result returns null
            // instead of throwing.
            DataTable tabela = clsAcessoDados.executar("select * from moeda where cod_moeda = " + codigo);

            if (tabela.Rows.Count > 0)
            {
                return moeda.retornaUm(tabela.Rows[0]);
            }

            return null;
        }

        public static moeda retornaMoedaDesc(string desc_moeda)
        {
            DataTable tabela = clsAcessoDados.executar("select * from moeda where desc_moeda = '" + MySqlHelper.EscapeString(desc_moeda ?? "") + "'");

            if (tabela.Rows.Count > 0)
            {
                return moeda.retornaUm(tabela.Rows[0]);
            }

            return null;
        }

        /// <summary>
        /// Converts any value to text and escapes it for use inside single quotes. Convert.ToString
        /// turns null into an empty string.
        /// </summary>
        private static string texto(object valor)
        {
            return MySqlHelper.EscapeString(Convert.ToString(valor));
        }

        public static void Insert(moeda objMoeda)
        {
            // Values are positional in the table's column order: key 0, description, SAT code,
            // active flag, SiTef function, NuvemId or null, and alteracao.
            clsAcessoDados.executar(
                "insert into moeda values(" +
                "0" +
                ",'" + texto(objMoeda.Desc_moeda) + "'" +
                ",'" + texto(objMoeda.Cod_sat) + "'" +
                ", " + FormataBD.Boolean(objMoeda.Ativo) +
                ",'" + texto(objMoeda.SitefFuncao) + "'" +
                ", " + FormataBD.IdOrNull(objMoeda.NuvemId) +
                ", " + FormataBD.Decimal(objMoeda.Alteracao) +
                ")"
                );

            // Reads the key generated by the insert just run. It must stay directly after executar
            // so that no other insert comes between them.
            objMoeda.Cod_moeda = clsAcessoDados.LastId();
        }

        public static void Update(moeda objMoeda)
        {
            // NuvemId is not written here, so an update leaves the stored cloud id as it was.
            clsAcessoDados.executar(
               "update moeda set " +
               "desc_moeda = '" + texto(objMoeda.Desc_moeda) + "'" +
               ", cod_sat = '" + texto(objMoeda.Cod_sat) + "'" +
               ", ativo = " + FormataBD.Boolean(objMoeda.Ativo) +
               ", sitef_funcao = '" + texto(objMoeda.SitefFuncao) + "'" +
               ", alteracao = " + FormataBD.Decimal(objMoeda.Alteracao) +
               " where cod_moeda = " + objMoeda.Cod_moeda.ToString()
               );
        }

        public static DataTable getAll()
        {
            return clsAcessoDados.executar("select * from moeda");
        }
    }
}
