/*
 * Seeds each partner's opening balance from the cloud as a movimento row, but only once: on a full
 * sync, and only while no local client balances exist.
 */
using API;
using BLL;
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;

namespace ZalviDor
{
    class ModelParceiroSaldo : Model
    {
        public ModelParceiroSaldo() : base("movimento", "id", null, null) { }

        async public override Task<DataTable> sync(nuvemAPI api, Token token, Loja loja, DateTime inicio, DateTime fim)
        {
            if (inicio == DateTime.MinValue && AcessoBD.clienteDAO.CorrentistaSaldo().Count == 0)
            {
                DataTable dtUltimoSaldo = await api.GetParceirosSaldos(token, loja);

                foreach (DataRow row in dtUltimoSaldo.Rows)
                {
                    // cod_mov is left empty, the balance in saldo_outros is copied to
                    // valor_movimento with a fixed description, and the received date is converted
                    // to local time.
                    row["mov"] = DBNull.Value;
                    row["valor_movimento"] = row["saldo_outros"];
                    row["observacao"] = "Saldo da nuvem";
                    row["recebido_em"] = Convert.ToDateTime(row["recebido_em"]).ToLocalTime();
                }

                return dtUltimoSaldo;
            }
            // In every other case no balance is fetched and null is returned.
            return null;
        }

        public override Dictionary<string, string> getColumnsRename()
        {
            return new Dictionary<string, string> {
                { "mov", "cod_mov" },
                { "tipoMovimentoId", "cod_tipo_mov" },
                { "parceiroId", "cod_cli_TROCA" },
                { "valor_movimento", "valor_movimento" },
                { "saldo_outros", "valor1" },
                { "recebido_em", "dt_hr_rec" },
                { "observacao", "desc_mov" },
            };
        }

        /// <summary>
        /// Points to the Parceiro model, whose loadRelation maps cloud client ids to cod_cli.
        /// </summary>
        public override Model getRelation()
        {
            return models.Parceiro;
        }
    }
}
