/*
 * Syncs product combo items from the cloud into produto_combo. Rows are taken from the API
 * unchanged, their columns are renamed, and getRelation links them to the Produto model.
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
    class ModelProdutoCombo : Model
    {
        public ModelProdutoCombo() : base("produto_combo", "id", "Produto_combo", null) { }

        public override Task<DataTable> sync(nuvemAPI api, Token token, Loja loja, DateTime inicio, DateTime fim)
        {
            return api.SyncProdutoCombo(token, loja, inicio, fim);
        }

        public override Dictionary<string, string> getColumnsRename()
        {
            // Both product ids go to _TROCA columns, while id and preco_item keep their names.
            return new Dictionary<string, string>
            {
                { "id", "id" },
                { "produtoIdCombo", "cod_prod_combo_TROCA" },
                { "produtoIdItem", "cod_prod_item_TROCA" },
                { "preco_item", "preco_item" },
            };
        }

        public override Model getRelation()
        {
            return models.Produto;
        }
    }
}
