/*
 * Builds the product rows that receive tax data from the cloud. sync fetches the tax records for
 * the period, loads the local products that point to them through impostoId, and joins the two
 * tables so that each product row carries its tax fields. The tax columns are joined with the 'i.'
 * prefix, which getColumnsRename maps back to the local column names, while the product columns
 * keep their own names. Products already held in the Produto model's data are left out by their
 * nuvemId.
 */
using API;
using BLL;
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;

namespace ZalviDor
{
    class ModelImposto : Model
    {
        public ModelImposto() : base("produto", "cod_prod", null, null) { }

        public async override Task<DataTable> sync(nuvemAPI api, Token token, Loja loja, DateTime inicio, DateTime fim)
        {
            DataTable table = await api.SyncImpostos(token, loja, inicio, fim);
            // With no tax records there is nothing to join, so the empty table is returned without
            // querying the database.
            if (table.Rows.Count == 0)
                return table;

            // When the Produto model has loaded rows, their ids become a not in filter on nuvemId,
            // so those products are not picked up again here. With no Produto data, the filter is
            // an empty string.
            string andWhereIdNotIn = models.Produto.data != null && models.Produto.data.Rows.Count > 0
                        ? " and nuvemId not in (" + util.getAggregate(models.Produto.data.Columns["id"]) + ")"
                        : "";

            string whereInCol = util.getAggregate(table.Columns["id"]);
            return util.JoinDataTable(
                   BD.select("select * from produto where impostoId in (" + whereInCol + ")" + andWhereIdNotIn),
                   table,
                   "impostoId",
                   "id",
                   "i."
                   );
        }

        public override string delete(string id)
        {
            return null;
        }

        public override Dictionary<string, string> getColumnsRename()
        {
            return new Dictionary<string, string>
            {
                //produtoDAO
                { "cod_prod", "cod_prod" },
                { "cod_uni", "cod_uni" },
                { "cod_emb", "cod_emb" },
                { "cod_forn", "cod_forn" },
                { "id_grupo", "id_grupo" },
                { "dias_vld_prod", "dias_vld_prod" },
                { "preco_cst_prod", "preco_cst_prod" },
                { "preco_vnd_prod", "preco_vnd_prod" },
                { "dsct_max_prod", "dsct_max_prod" },
                { "qtd_min_prod", "qtd_min_prod" },
                { "desc_final_prod", "desc_final_prod" },
                { "dt_cad_prod", "dt_cad_prod" },
                { "tam_emb_prod", "tam_emb_prod" },
                { "slct_emb_prod", "slct_emb_prod" },

                { "i.id", "impostoId" },
                { "i.icms_cst", "icms_cst" },
                { "i.icms_alq", "icms_alq" },
                { "i.icms_st_mva", "icms_st_mva" },
                { "i.icms_red_bc", "icms_red_bc" },
                { "i.ipi_cst", "ipi_cst" },
                { "i.ipi_alq", "ipi_alq" },
                { "i.pis_cst", "pis_cst" },
                { "i.pis_alq", "pis_alq" },
                { "i.cofins_cst", "cofins_cst" },
                { "i.cofins_alq", "cofins_alq" },
                { "i.cfop_estadual", "cfop_estadual" },
                { "i.cfop_federal", "cfop_federal" },
                { "i.codigo_beneficio", "codigo_beneficio" },
            };
        }
    }
}
