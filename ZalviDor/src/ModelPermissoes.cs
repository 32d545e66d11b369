/*
 * Fetches store-user permission rows from the cloud for a date window, keeps only those linked to
 * a partner, and rebuilds the privilege string of each matching local client one flag at a time.
 * sync loads the local clients by cloud partner id and starts from each client's current string,
 * or from NOVO when it is empty. It sets one character per cloud permission through changePriv and
 * stores the result in a privilegio_cli column on the row. insert turns each row into an UPDATE of
 * cliente keyed by nuvemIdCliente and records the permission row's cloud id in nuvemIdPrivilegio,
 * which delete later matches on to reset that client.
 */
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
        /// <summary>
        /// Targets the same cliente table and cod_cli key that ModelParceiro fills, so permissions
        /// land on partner rows.
        /// </summary>
        public ModelPermissoes() : base("cliente", "cod_cli", "User_loja", "nuvemId") { }

        async public override Task<DataTable> sync(nuvemAPI api, Token token, Loja loja, DateTime inicio, DateTime fim)
        {
            DataTable table = await api.SyncPermissoes(token, loja, inicio, fim);
            if (table.Rows.Count == 0)
                return table;

            // Returns null when no row names a partner, so nothing is written.
            if (table.AsEnumerable().Where(r => !util.CellIsNull(r, "parceiroId", false)).Count() == 0)
                return null;

            // The all-null check above must come first, because CopyToDataTable throws on an empty
            // sequence. After the copy, no row left in the table has a null parceiroId.
            table = table.AsEnumerable().Where(r => !util.CellIsNull(r, "parceiroId", false)).CopyToDataTable();

            // Added after the copy, so it starts null on every row and is filled only in the loop
            // below.
            table.Columns.Add("privilegio_cli", typeof(string));
            // Only partners already present locally get a privilege string; others keep a null
            // privilegio_cli.
            foreach (cliente cliente in AcessoBD.clienteDAO.retornaClientesNuvem(util.getColumnDistinct<object>(table.Columns["parceiroId"])))
            {
                // With several rows for one partner, the first row wins.
                DataRow row = table.AsEnumerable().Where(r => r["parceiroId"].ToString() == cliente.NuvemId.ToString()).First();
                // The cast unboxes the cell, so the type column must hold an Int32. Type 1
                // replaces the whole string with SUPORTE and skips every per-flag update.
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

                    // Each call overwrites one character from the matching cloud boolean.
                    // Characters whose index is not listed here keep their local value.
                    changePriv(cliente, BLL.privilegios.privilegiosIndex.PDV_Deletar, util.Boolean(row["pdv_deletar"]));
                    changePriv(cliente, BLL.privilegios.privilegiosIndex.PDV_Transferir, util.Boolean(row["pdv_transferir"]));
                    changePriv(cliente, BLL.privilegios.privilegiosIndex.PDV_AlterarPreco, util.Boolean(row["pdv_alterar_preco"]));
                    changePriv(cliente, BLL.privilegios.privilegiosIndex.PDV_Desconto_Item, util.Boolean(row["pdv_desconto"]));
                    changePriv(cliente, BLL.privilegios.privilegiosIndex.PDV_Mudar_Tabela, util.Boolean(row["pdv_mudar_tabela"]));
                    changePriv(cliente, BLL.privilegios.privilegiosIndex.OperaCaixa, util.Boolean(row["caixa_operar"]));
                    changePriv(cliente, BLL.privilegios.privilegiosIndex.CX_Desconto_Total, util.Boolean(row["caixa_desconto_total"]));
                    changePriv(cliente, BLL.privilegios.privilegiosIndex.CX_limite_ultrapassado, util.Boolean(row["caixa_cliente_limite"]));
                    changePriv(cliente, BLL.privilegios.privilegiosIndex.CX_sangria, util.Boolean(row["caixa_sangria"]));
                    changePriv(cliente, BLL.privilegios.privilegiosIndex.CX_suprimento, util.Boolean(row["caixa_suprimento"]));
                    changePriv(cliente, BLL.privilegios.privilegiosIndex.CX_pagamento, util.Boolean(row["caixa_pagamento"]));
                    changePriv(cliente, BLL.privilegios.privilegiosIndex.CX_correntista, util.Boolean(row["caixa_correntista"]));
                    changePriv(cliente, BLL.privilegios.privilegiosIndex.CX_rec_correntista, util.Boolean(row["caixa_correntista_recebimento"]));
                    changePriv(cliente, BLL.privilegios.privilegiosIndex.CX_vale, util.Boolean(row["caixa_correntista_vale"]));
                    changePriv(cliente, BLL.privilegios.privilegiosIndex.CX_dev_correntista, util.Boolean(row["caixa_correntista_devolucao"]));
                    changePriv(cliente, BLL.privilegios.privilegiosIndex.CX_crediario, util.Boolean(row["caixa_crediario"]));
                    changePriv(cliente, BLL.privilegios.privilegiosIndex.CX_rec_crediario, util.Boolean(row["caixa_crediario_recebimento"]));
                    changePriv(cliente, BLL.privilegios.privilegiosIndex.CX_consumo, util.Boolean(row["caixa_consumo"]));
                    changePriv(cliente, BLL.privilegios.privilegiosIndex.CX_perda, util.Boolean(row["caixa_perda"]));
                    changePriv(cliente, BLL.privilegios.privilegiosIndex.CX_extravio, util.Boolean(row["caixa_extravio"]));
                    changePriv(cliente, BLL.privilegios.privilegiosIndex.CX_abre_gaveta, util.Boolean(row["caixa_abrir_gaveta"]));
                    changePriv(cliente, BLL.privilegios.privilegiosIndex.CX_devolucao, util.Boolean(row["caixa_devolucao"]));
                    changePriv(cliente, BLL.privilegios.privilegiosIndex.CX_cancelar_compra, util.Boolean(row["caixa_cancelar_venda"]));
                    // Inverted: allowing paid orders clears CX_bloq_pedidos_pagos.
                    changePriv(cliente, BLL.privilegios.privilegiosIndex.CX_bloq_pedidos_pagos, !util.Boolean(row["caixa_pedidos_pagos"]));
                    changePriv(cliente, BLL.privilegios.privilegiosIndex.CX_Servico_Garcom, util.Boolean(row["caixa_remove_servico"]));
                }
                // Written back so that insert reads the final string from the row. The cliente
                // object itself is not saved in this method.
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
            // Strings are immutable, so the character is changed in a copied array and a new
            // string is assigned back.
            char[] privChars = cliente.Privilegio_cli.ToCharArray();
            // For example, index 3 with value true sets privChars[2] to '1'. An index beyond the
            // string's length would throw, which is why sync first pads the string to NOVO's
            // length.
            privChars[index - 1] = value ? '1' : '0';
            cliente.Privilegio_cli = new string(privChars);
        }

        /// <summary>
        /// Same reserved-client rule and non-empty page requirement as the address update.
        /// </summary>
        public override string insert(DataTable dataPage)
        {
            // Each row becomes its own UPDATE ending in a semicolon, and all of them are joined
            // into one multi-statement string. Clients are found by cloud partner id, not by
            // cod_cli.
            return dataPage.AsEnumerable().Select(r =>
                "UPDATE cliente SET " +
                $"privilegio_cli = '{MySqlHelper.EscapeString(r["privilegio_cli"].ToString())}', " +
                $"nuvemIdPrivilegio = '{MySqlHelper.EscapeString(r["id"].ToString())}' " +
                $"WHERE cod_cli NOT IN (1, 2) AND nuvemIdCliente = '{MySqlHelper.EscapeString(r["parceiroId"].ToString())}';"
                ).Aggregate((current, next) => current + next);
        }

        /// <summary>
        /// Matches on nuvemIdPrivilegio, the permission row id stored by insert, not on the partner
        /// id.
        /// </summary>
        public override string delete(string id)
        {
            // Revoking permissions resets the client to the NOVO defaults.
            return "UPDATE cliente SET privilegio_cli = '" + privilegios.NOVO + "' WHERE nuvemIdPrivilegio = '" + MySqlHelper.EscapeString(id ?? "") + "'";
        }

        /// <summary>
        /// Maps only cod_cli and privilegio_cli onto themselves, while insert reads id, parceiroId
        /// and privilegio_cli straight from the row.
        /// </summary>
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
