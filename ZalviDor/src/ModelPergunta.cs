/*
 * Questions are copied into the perguntas table without reshaping.
 */
using System.Collections.Generic;

namespace ZalviDor
{
    class ModelPergunta : Model
    {
        public ModelPergunta() : base("perguntas", "id", "Pergunta") { }

        /// <summary>
        /// The question's answers in perguntas_respostas are removed before the question, in two
        /// statements of one string.
        /// </summary>
        public override string delete(string id)
        {
            string value = "'" + MySql.Data.MySqlClient.MySqlHelper.EscapeString(id) + "'";
            return "delete from perguntas_respostas where id_pergunta = " + value + ";" +
            "delete from perguntas where id = " + value + ";";
        }

        public override System.Threading.Tasks.Task<System.Data.DataTable> sync(API.nuvemAPI api, BLL.Token token, BLL.Loja loja, System.DateTime inicio, System.DateTime fim)
        {
            return api.SyncPergunta(token, loja, inicio, fim);
        }

        public override Dictionary<string, string> getColumnsRename()
        {
            return new Dictionary<string, string>() 
            {
                { "id", "id" },
                { "descricao", "descricao" },
                { "qtd_min", "qtd_min" },
                { "qtd_max", "qtd_max" },
                { "repetir_resposta", "repetir_resposta" }
            };
        }
    }
}
