/*
 * Copies cloud units into unidade_embalagem, mapping id to cod_uni and nome to desc_uni.
 */
using System.Collections.Generic;

namespace ZalviDor
{
    class ModelUnidadeEmbalagem : Model
    {
        public ModelUnidadeEmbalagem() : base("unidade_embalagem", "cod_uni", "Unidade") { }

        /// <summary>
        /// Rows pass through unchanged from the unit endpoint that ModelUnidadeVenda also reads.
        /// </summary>
        public override System.Threading.Tasks.Task<System.Data.DataTable> sync(API.nuvemAPI api, BLL.Token token, BLL.Loja loja, System.DateTime inicio, System.DateTime fim)
        {
            return api.SyncUnidade(token, loja, inicio, fim);
        }

        public override Dictionary<string, string> getColumnsRename()
        {
            return new Dictionary<string, string>() 
            {
                { "id", "cod_uni" },
                { "nome", "desc_uni" }
            };
        }
    }
}
