/*
 * Syncs the questions attached to each product into produto_perguntas. The API rows pass through
 * unchanged, the product and question ids are renamed, and the rows are related to the Produto
 * model.
 */
using API;
using BLL;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;

namespace ZalviDor
{
    class ModelProdutoPergunta : Model
    {
        public ModelProdutoPergunta() : base("produto_perguntas", "id", "Produto_pergunta", null) { }

        public override Task<DataTable> sync(nuvemAPI api, Token token, Loja loja, System.DateTime inicio, System.DateTime fim)
        {
            return api.SyncProdutoPergunta(token, loja, inicio, fim);
        }

        public override Dictionary<string, string> getColumnsRename()
        {
            // produtoId goes to a _TROCA column, while perguntaId is stored directly as
            // id_pergunta.
            return new Dictionary<string, string>
            {
                { "id", "id" },
                { "produtoId", "cod_prod_TROCA" },
                { "perguntaId", "id_pergunta" },
            };
        }

        public override Model getRelation()
        {
            return models.Produto;
        }
    }
}
