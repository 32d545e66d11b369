/*
 * Persists sitef transaction records and their finaliza_sitef_interativo state. Sequencia draws a
 * number from an auto-increment table. Save and SaveCDP insert a transaction into sitef or
 * sitef_cdp and write the generated id back to the object. Confirma, Estorna and ConfirmaCDP later
 * use that id to update the state. Pendencia and Transacoes read transactions back joined with
 * moeda.
 */
using BLL;
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Data;

namespace AcessoBD
{
    public class sitefDAO
    {
        public static int Sequencia()
        {
            // Inserting NULL into tef_sequencia generates the next auto-increment value, which
            // LAST_INSERT_ID returns within the same batch; that value is the sequence number.
            DataTable table = clsAcessoDados.executar("INSERT INTO tef_sequencia VALUES (NULL);SELECT LAST_INSERT_ID();");
            return Convert.ToInt32(table.Rows[0][0].ToString());
        }

        /// <summary>
        /// pendente stores 0, otherwise -1. Pendencia returns only rows whose
        /// finaliza_sitef_interativo is 0, and Confirma and Estorna overwrite that column with 1 or
        /// -1. Sequencia is written unquoted as a number.
        /// </summary>
        public static void Save(sitef objSiTef, bool pendente)
        {            
            // modalidades: finalizadas = -1, nao finalizadas = 0
            DataTable table = clsAcessoDados.executar("INSERT INTO sitef VALUES" +
                "(NULL, " + ((int)objSiTef.Operacao).ToString() +
                ", " + FormataBD.Codigo(objSiTef.Num_abt_cx) +
                ", " + FormataBD.Codigo(objSiTef.Num_seq_ped) + 
                ", " + FormataBD.Codigo(objSiTef.ObjMoeda) +
                ", " + FormataBD.Decimal(objSiTef.Valor) +
                ", " + (pendente ? "0" : "-1") + 
                ", '" + escapa(objSiTef.Codigo_modalidade) + 
                "', '" + escapa(objSiTef.Texto_modalidade) +
                "', '" + escapa(objSiTef.Descritivo_modalidade) +
                "', '" + escapa(objSiTef.Nsu_sitef) +
                "', '" + escapa(objSiTef.Nsu_host) +
                "', '" + escapa(objSiTef.Codigo_autorizacao) +
                "', '" + escapa(objSiTef.Datahora) + 
                "', '" + escapa(objSiTef.Codigo_rede) +
                "', '" + escapa(objSiTef.Nome_instituicao) +
                "', '" + escapa(objSiTef.Codigo_estabelecimento) +
                "', '" + escapa(objSiTef.Confirmacao_transacao) +
                "', '" + escapa(objSiTef.Nsu_original) +
                "', " + objSiTef.Sequencia.ToString() +
                ", " + FormataBD.String(objSiTef.All_values) + ");SELECT last_insert_id();");
            // The batch's final select returns the generated id, so objSiTef.Id is then usable by
            // Confirma and Estorna.
            objSiTef.Id = Convert.ToInt32(table.Rows[0][0]);
        }

        public static void Confirma(List<BLL.sitef> objListTransacao)
        {
            // Sets 1 for every id in the list.
            clsAcessoDados.executar("UPDATE sitef SET finaliza_sitef_interativo = 1 WHERE id IN (" + getIds(objListTransacao) + ")");
        }

        public static void Estorna(List<BLL.sitef> objListTransacao)
        {
            // Sets -1, the same value Save writes when pendente is false.
            clsAcessoDados.executar("UPDATE sitef SET finaliza_sitef_interativo = -1 WHERE id IN (" + getIds(objListTransacao) + ")");
        }

        private static string getIds(List<BLL.sitef> objListTransacao)
        {
            // Ids 4, 7 and 9 give "4,7,9": each id gets a trailing comma and TrimEnd removes the
            // last one.
            string ids = string.Empty;
            foreach (BLL.sitef sitef in objListTransacao)
            {
                ids += sitef.Id.ToString() + ",";
            }
            return ids.TrimEnd(',');
        }

        public static List<BLL.sitef> Pendencia(int num_abt_cx)
        {
            // A positive num_abt_cx filters that register; zero or less matches rows whose
            // num_abt_cx IS NULL. Returns null rather than an empty list when nothing is pending,
            // unlike Transacoes.
            DataTable table = clsAcessoDados.executar("SELECT s.*, m.* FROM sitef s LEFT JOIN moeda m ON s.cod_moeda = m.cod_moeda WHERE num_abt_cx " + (num_abt_cx > 0 ? "= " + num_abt_cx.ToString() : "IS NULL") + " and finaliza_sitef_interativo = 0");
            if (table.Rows.Count == 0)
            {
                return null;
            }
            else
            {
                return BLL.sitef.retornaSitefList(table);
            }
        }

        public static List<BLL.sitef> Transacoes(BLL.movimento objMov)
        {
            // Selects every transaction of the movement's order, whatever its state; an empty
            // result gives a new empty list.
            DataTable dtTranspendentes = clsAcessoDados.executar("SELECT s.*, m.* FROM sitef s LEFT JOIN moeda m ON s.cod_moeda = m.cod_moeda WHERE num_seq_ped = " + objMov.ObjPedido.Num_seq_ped.ToString());
            if (dtTranspendentes.Rows.Count == 0)
            {
                return new List<sitef>();
            }
            return sitef.retornaSitefList(dtTranspendentes);
        }

        /// <summary>
        /// Same value layout as Save, but for sitef_cdp, where appPedidoId takes the place of the
        /// register, order and moeda codes.
        /// </summary>
        public static void SaveCDP(long appPedidoId, BLL.sitef objSiTef, bool pendente)
        {
            // modalidades: finalizadas = -1, nao finalizadas = 0
            DataTable table = clsAcessoDados.executar("INSERT INTO sitef_cdp VALUES" +
                "(NULL, " + ((int)objSiTef.Operacao).ToString() +
                ", " + appPedidoId.ToString() +
                ", " + FormataBD.Decimal(objSiTef.Valor) +
                ", " + (pendente ? "0" : "-1") +
                ", '" + escapa(objSiTef.Codigo_modalidade) +
                "', '" + escapa(objSiTef.Texto_modalidade) +
                "', '" + escapa(objSiTef.Descritivo_modalidade) +
                "', '" + escapa(objSiTef.Nsu_sitef) +
                "', '" + escapa(objSiTef.Nsu_host) +
                "', '" + escapa(objSiTef.Codigo_autorizacao) +
                "', '" + escapa(objSiTef.Datahora) +
                "', '" + escapa(objSiTef.Codigo_rede) +
                "', '" + escapa(objSiTef.Nome_instituicao) +
                "', '" + escapa(objSiTef.Codigo_estabelecimento) +
                "', '" + escapa(objSiTef.Confirmacao_transacao) +
                "', '" + escapa(objSiTef.Nsu_original) +
                "', " + objSiTef.Sequencia.ToString() +
                ", " + FormataBD.String(objSiTef.All_values) + ");SELECT last_insert_id();");
            objSiTef.Id = Convert.ToInt32(table.Rows[0][0]);
        }

        public static void ConfirmaCDP(long appPedidoId, BLL.sitef objSiTef)
        {
            // Both id and appPedidoId must match, so a transaction is confirmed only under the
            // appPedidoId it was saved with.
            clsAcessoDados.executar("UPDATE sitef_cdp SET finaliza_sitef_interativo = 1 WHERE id = " + objSiTef.Id.ToString() + " and appPedidoId = " + appPedidoId.ToString());
        }

        private static string escapa(object valor)
        {
            // Accepts any object and escapes its ToString, so non-string fields can be quoted;
            // null becomes '', so a null field is stored as an empty string.
            return valor == null ? string.Empty : MySqlHelper.EscapeString(valor.ToString());
        }
    }
}
