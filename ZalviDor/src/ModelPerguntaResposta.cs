/*
 * Syncs question answers into perguntas_respostas. produtoId is mapped to "cod_prod_TROCA", so
 * insert translates cloud product ids to local cod_prod through the product model. posInsert then
 * removes answers marked inactive.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace ZalviDor
{
    class ModelPerguntaResposta : Model
    {
        public ModelPerguntaResposta() : base("perguntas_respostas", "id", "Pergunta_resposta") { }

        public override System.Threading.Tasks.Task<System.Data.DataTable> sync(API.nuvemAPI api, BLL.Token token, BLL.Loja loja, System.DateTime inicio, System.DateTime fim)
        {
            return api.SyncPerguntaResposta(token, loja, inicio, fim);
        }

        /// <summary>
        /// Every row with ativo false gets a DELETE after the upsert, so inactive answers are
        /// written and then removed. ativo must hold a non-null bool or the cast throws.
        /// DefaultIfEmpty keeps Aggregate from throwing and yields "" when none are inactive.
        /// </summary>
        public override string posInsert(System.Data.DataTable dataPage)
        {
            return dataPage.AsEnumerable().Where(r => !((bool)r["ativo"])).Select(r => string.Format("DELETE FROM perguntas_respostas WHERE id = '{0}';", MySql.Data.MySqlClient.MySqlHelper.EscapeString(r["id"].ToString()))).DefaultIfEmpty(string.Empty).Aggregate((current, next) => current + next);
        }

        public override Dictionary<string, string> getColumnsRename()
        {
            return new Dictionary<string, string>()
            {
                { "id", "id" },
                { "perguntaId", "id_pergunta" },
                { "nome", "nome" },
                { "descricao", "descricao" },
                { "valor", "valor" },
                { "valor2", "valor2" },
                { "valor3", "valor3" },
                { "valor4", "valor4" },
                { "produtoId", "cod_prod_TROCA" }
            };
        }

        /// <summary>
        /// Uses the shared models property, so it must be set before insert runs or the translation
        /// step cannot reach the product map.
        /// </summary>
        public override Model getRelation()
        {
            return this.models.Produto;
        }
    }
}
