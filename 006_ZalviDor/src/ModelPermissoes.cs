using API;
using BLL;
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

namespace ZalviDor
{
    /// <summary>
    /// Turns cloud store-user permissions into the privilegio_cli string of the matching cliente.
    /// </summary>
    class ModelPermissoes : Model
    {
        public ModelPermissoes() : base("cliente", "cod_cli", "User_loja", "nuvemId") { }

        async public override Task<DataTable> sync(nuvemAPI api, Token token, Loja loja, DateTime inicio, DateTime fim)
        {
            DataTable table = await api.SyncPermissoes(token, loja, inicio, fim);
            if (table.Rows.Count == 0)
                return table;

            // Returns null when no row names a partner, so nothing is written.
            if (table.AsEnumerable().Where(r => !util.CellIsNull(r, "parceiroId", false)).Count() == 0)
                return null;

            table = table.AsEnumerable().Where(r => !util.CellIsNull(r, "parceiroId", false)).CopyToDataTable();

            table.Columns.Add("privilegio_cli", typeof(string));
            // Only partners already present locally get a privilege string; others keep a null
            // privilegio_cli.
            foreach (cliente cliente in AcessoBD.clienteDAO.retornaClientesNuvem(util.getColumnDistinct<object>(table.Columns["parceiroId"])))
            {
                // With several rows for one partner, the first row wins.
                DataRow row = table.AsEnumerable().Where(r => r["parceiroId"].ToString() == cliente.NuvemId.ToString()).First();
                if ((int)row["type"] == 1)  //type 1 == admin
                    cliente.Privilegio_cli = BLL.privilegios.SUPORTE;
                else
                {
                    // A short or empty string is padded from NOVO so every index written below
                    // exists.
                    if (string.IsNullOrEmpty(cliente.Privilegio_cli))
                        cliente.Privilegio_cli = BLL.privilegios.NOVO;
                    else if (cliente.Privilegio_cli.Length < BLL.privilegios.NOVO.Length)
                        cliente.Privilegio_cli += BLL.privilegios.NOVO.Substring(cliente.Privilegio_cli.Length);

                    changePriv(cliente, BLL.privilegios.privilegiosIndex.PDV_DELETAR, util.Boolean(row["pdv_deletar"]));
                    changePriv(cliente, BLL.privilegios.privilegiosIndex.PDV_TRANSFERIR, util.Boolean(row["pdv_transferir"]));
                    changePriv(cliente, BLL.privilegios.privilegiosIndex.PDV_ALTERAR_PRECO, util.Boolean(row["pdv_alterar_preco"]));
                    changePriv(cliente, BLL.privilegios.privilegiosIndex.PDV_DESCONTO, util.Boolean(row["pdv_desconto"]));
                    changePriv(cliente, BLL.privilegios.privilegiosIndex.PDV_MUDAR_TABELA, util.Boolean(row["pdv_mudar_tabela"]));
                    // One cloud flag drives both PDV_ABRIR_FECHAR and ABRIR_CAIXA.
                    changePriv(cliente, BLL.privilegios.privilegiosIndex.PDV_ABRIR_FECHAR, util.Boolean(row["caixa_operar"]));
                    changePriv(cliente, BLL.privilegios.privilegiosIndex.ABRIR_CAIXA, util.Boolean(row["caixa_operar"]));
                    changePriv(cliente, BLL.privilegios.privilegiosIndex.PDV_DESCONTO_TOTAL, util.Boolean(row["caixa_desconto_total"]));
                    changePriv(cliente, BLL.privilegios.privilegiosIndex.ALTERAR_LIMITE_CREDITO, util.Boolean(row["caixa_cliente_limite"]));
                    changePriv(cliente, BLL.privilegios.privilegiosIndex.ABERTURA_SANGRIA, util.Boolean(row["caixa_sangria"]));
                    changePriv(cliente, BLL.privilegios.privilegiosIndex.ABERTURA_SUPRIMENTO, util.Boolean(row["caixa_suprimento"]));
                    changePriv(cliente, BLL.privilegios.privilegiosIndex.ABERTURA_PAGAMENTO, util.Boolean(row["caixa_pagamento"]));
                    changePriv(cliente, BLL.privilegios.privilegiosIndex.ABERTURA_CORRENTISTA, util.Boolean(row["caixa_correntista"]));
                    changePriv(cliente, BLL.privilegios.privilegiosIndex.ABERTURA_RECEBIMENTO, util.Boolean(row["caixa_correntista_recebimento"]));
                    changePriv(cliente, BLL.privilegios.privilegiosIndex.ABERTURA_VALE, util.Boolean(row["caixa_correntista_vale"]));
                    changePriv(cliente, BLL.privilegios.privilegiosIndex.ABERTURA_DEVOLUCAO, util.Boolean(row["caixa_correntista_devolucao"]));
                    changePriv(cliente, BLL.privilegios.privilegiosIndex.ABERTURA_CREDIARIO, util.Boolean(row["caixa_crediario"]));
                    changePriv(cliente, BLL.privilegios.privilegiosIndex.ABERTURA_CREDIARIO_RECEBIMENTO, util.Boolean(row["caixa_crediario_recebimento"]));
                    changePriv(cliente, BLL.privilegios.privilegiosIndex.ABERTURA_CONSUMO, util.Boolean(row["caixa_consumo"]));
                    changePriv(cliente, BLL.privilegios.privilegiosIndex.ABERTURA_PERDA, util.Boolean(row["caixa_perda"]));
                    changePriv(cliente, BLL.privilegios.privilegiosIndex.ABERTURA_EXTRAVIO, util.Boolean(row["caixa_extravio"]));
                    changePriv(cliente, BLL.privilegios.privilegiosIndex.ABRIR_GAVETA, util.Boolean(row["caixa_abrir_gaveta"]));
                    changePriv(cliente, BLL.privilegios.privilegiosIndex.ABERTURA_TROCA, util.Boolean(row["caixa_devolucao"]));
                    changePriv(cliente, BLL.privilegios.privilegiosIndex.CANCELAR_VENDA, util.Boolean(row["caixa_cancelar_venda"]));
                    // Inverted: allowing paid orders clears NAO_DEVOLVER_CREDITO.
                    changePriv(cliente, BLL.privilegios.privilegiosIndex.NAO_DEVOLVER_CREDITO, !util.Boolean(row["caixa_pedidos_pagos"]));
                    changePriv(cliente, BLL.privilegios.privilegiosIndex.REMOVE_APLICACAO_SERVICO, util.Boolean(row["caixa_remove_servico"]));
                }
                row["privilegio_cli"] = cliente.Privilegio_cli;
            }
            return table;
        }

        /// <summary>
        /// Indexes are 1-based: index 1 sets the first character, "1" for allowed and "0" for
        /// denied.
        /// </summary>
        void changePriv(cliente cliente, BLL.privilegios.privilegiosIndex privilegiosIndex, bool value)
        {
            int index = (int)privilegiosIndex;
            char[] privChars = cliente.Privilegio_cli.ToCharArray();
            privChars[index - 1] = value ? '1' : '0';
            cliente.Privilegio_cli = new string(privChars);
        }

        /// <summary>
        /// Same reserved-client rule and non-empty page requirement as the address update.
        /// </summary>
        public override string insert(DataTable dataPage)
        {
            return dataPage.AsEnumerable().Select(r =>
                "UPDATE cliente SET " +
                $"privilegio_cli = '{MySqlHelper.EscapeString(r["privilegio_cli"].ToString())}', " +
                $"nuvemIdPrivilegio = '{MySqlHelper.EscapeString(r["id"].ToString())}' " +
                $"WHERE cod_cli NOT IN (1, 2) AND nuvemIdCliente = '{MySqlHelper.EscapeString(r["parceiroId"].ToString())}';"
                ).Aggregate((current, next) => current + next);
        }

        public override string delete(string id)
        {
            // Revoking permissions resets the client to the NOVO defaults.
            return "UPDATE cliente SET privilegio_cli = '" + privilegios.NOVO + "' WHERE nuvemIdPrivilegio = '" + MySqlHelper.EscapeString(id ?? "") + "'";
        }

        public override Dictionary<string, string> getColumnsRename()
        {
            return new Dictionary<string, string>
            {
                { "cod_cli", "cod_cli" },
                { "privilegio_cli", "privilegio_cli" },
            };
        }

    }
}
