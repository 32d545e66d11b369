/*
 * Copies the same cloud units as ModelUnidadeEmbalagem into unidade_venda, mapping id to cod_uv
 * and nome to desc_uv.
 */
using System.Collections.Generic;

namespace ZalviDor
{
    class ModelUnidadeVenda : Model
    {
        public ModelUnidadeVenda() : base("unidade_venda", "cod_uv", "Unidade") { }

        /// <summary>
        /// The API table is returned without changes.
        /// </summary>
        public override System.Threading.Tasks.Task<System.Data.DataTable> sync(API.nuvemAPI api, BLL.Token token, BLL.Loja loja, System.DateTime inicio, System.DateTime fim)
        {
            return api.SyncUnidade(token, loja, inicio, fim);
        }

        public override Dictionary<string, string> getColumnsRename()
        {
            return new Dictionary<string, string>() 
            {
                { "id", "cod_uv" },
                { "nome", "desc_uv" }
            };
        }
    }
}
