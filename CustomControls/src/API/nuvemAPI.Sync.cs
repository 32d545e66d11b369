using BLL;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

namespace API
{
    /// <summary>
    /// Pulls of the store's menu, customers and permissions. Each Sync* brings the records of one
    /// cloud model changed after inicio and up to fim (GET sync/{model}); the model names are the
    /// ones SyncDeletes reports deletions under.
    /// </summary>
    public partial class nuvemAPI
    {
        private static Task<DataTable> sync(string modelo, Token token, Loja loja, DateTime inicio, DateTime fim, string extra = "")
        {
            return getTabela($"sync/{q(modelo)}?loja={loja.id}&ini={data(inicio)}&fim={data(fim)}{extra}", token);
        }

        /// <summary>
        /// The store's records of a model whose field has one of the values (all of them when no
        /// field is given).
        /// </summary>
        private static Task<DataTable> lista(string modelo, Token token, Loja loja, string campo = null, IEnumerable<object> valores = null)
        {
            string filtro = campo == null ? string.Empty : $"&campo={q(campo)}&ids={q(string.Join(",", valores.Select(v => Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture))))}";
            return getTabela($"lista/{q(modelo)}?loja={loja.id}{filtro}", token);
        }

        public Task<DataTable> SyncDeletes(Token token, Loja loja, DateTime inicio, DateTime fim)
        {
            return getTabela($"deletados?loja={loja.id}&ini={data(inicio)}&fim={data(fim)}", token);
        }

        public Task<DataTable> SyncBairro(Token token, Loja loja, DateTime inicio, DateTime fim)
        {
            return sync("Loja_entrega", token, loja, inicio, fim);
        }

        public Task<DataTable> SyncGrupo(Token token, Loja loja, DateTime inicio, DateTime fim)
        {
            return sync("Grupo", token, loja, inicio, fim);
        }

        /// <summary>
        /// The additional groups linked to the groups given (rows grupoId, grupoAddId).
        /// </summary>
        public Task<DataTable> SyncGrupoAdd(Token token, Loja loja, List<object> grupoIds)
        {
            return lista("Grupo_add", token, loja, "grupoId", grupoIds);
        }

        public Task<DataTable> SyncImpostos(Token token, Loja loja, DateTime inicio, DateTime fim)
        {
            return sync("Imposto", token, loja, inicio, fim);
        }

        public Task<DataTable> SyncImpressora(Token token, Loja loja, DateTime inicio, DateTime fim)
        {
            return sync("Impressora", token, loja, inicio, fim);
        }

        public Task<DataTable> SyncMoeda(Token token, Loja loja, DateTime inicio, DateTime fim)
        {
            return sync("moedas", token, loja, inicio, fim);
        }

        public Task<DataTable> SyncParceiro(Token token, Loja loja, DateTime inicio, DateTime fim)
        {
            return sync("Parceiro", token, loja, inicio, fim);
        }

        public Task<DataTable> SyncPergunta(Token token, Loja loja, DateTime inicio, DateTime fim)
        {
            return sync("Pergunta", token, loja, inicio, fim);
        }

        public Task<DataTable> SyncPerguntaResposta(Token token, Loja loja, DateTime inicio, DateTime fim)
        {
            return sync("Pergunta_resposta", token, loja, inicio, fim);
        }

        /// <summary>
        /// The store's users and their permissions (rows parceiroId, type ...).
        /// </summary>
        public Task<DataTable> SyncPermissoes(Token token, Loja loja, DateTime inicio, DateTime fim)
        {
            return sync("User_loja", token, loja, inicio, fim);
        }

        public Task<DataTable> SyncProduto(Token token, Loja loja, DateTime inicio, DateTime fim)
        {
            return sync("Produto", token, loja, inicio, fim);
        }

        public Task<DataTable> SyncProdutoCombo(Token token, Loja loja, DateTime inicio, DateTime fim)
        {
            return sync("Produto_combo", token, loja, inicio, fim);
        }

        public Task<DataTable> SyncProdutoPergunta(Token token, Loja loja, DateTime inicio, DateTime fim)
        {
            return sync("Produto_pergunta", token, loja, inicio, fim);
        }

        public Task<DataTable> SyncUnidade(Token token, Loja loja, DateTime inicio, DateTime fim)
        {
            return sync("Unidade", token, loja, inicio, fim);
        }

        public Task<DataTable> GetImpostos(Token token, Loja loja, List<object> impostoIds)
        {
            return lista("Imposto", token, loja, "id", impostoIds);
        }

        public Task<DataTable> GetUnidades(Token token, Loja loja, List<object> unidadeIds)
        {
            return lista("Unidade", token, loja, "id", unidadeIds);
        }

        public Task<DataTable> GetTabelasPreco(Token token, Loja loja)
        {
            return lista("Tabela_preco", token, loja);
        }

        /// <summary>
        /// The opening balances of the store's partners (rows parceiroId, saldo_outros, ...).
        /// </summary>
        public Task<DataTable> GetParceirosSaldos(Token token, Loja loja)
        {
            return lista("Parceiro_saldo", token, loja);
        }

        /// <summary>
        /// The partner with code 1: the store itself as supplier 1.
        /// </summary>
        public Task<DataTable> GetParceiroForn1(Token token, Loja loja)
        {
            return lista("Parceiro", token, loja, "codigo", new object[] { 1 });
        }

        /// <summary>
        /// The first address of each partner, when it changed in the window.
        /// </summary>
        public Task<DataTable> GetPrimeiroEndereco(Token token, Loja loja, DateTime inicio, DateTime fim)
        {
            return sync("Parceiro_endereco", token, loja, inicio, fim, "&primeiroPor=parceiroId");
        }

        /// <summary>
        /// NCM rows (id, ex, tipo, descricao, nacional, importado, estadual, municipal) of the
        /// eight-digit codes given.
        /// </summary>
        public Task<DataTable> GetNcms(Token token, List<string> ncms)
        {
            return getTabela($"ncm?codigos={q(string.Join(",", ncms))}", token);
        }

        /// <summary>
        /// One NCM from the cloud's table, or null when the cloud does not know the code.
        /// </summary>
        public Task<ncm> GetNcm(string codigo)
        {
            return comSessao(d => get<ncm>($"ncm/{q(codigo)}", d.Token));
        }

        /// <summary>
        /// The device's latest menu-change event not yet complete, or null when there is none.
        /// </summary>
        public Task<Evento> getEvento(Token token, Loja loja, Equipamento equipamento)
        {
            return get<Evento>($"eventos/pendente?loja={loja.id}&equipamento={equipamento.id}", token);
        }

        /// <summary>
        /// Marks the event (and the device's earlier pending ones) complete.
        /// </summary>
        public async Task setEventoCompleto(Token token, Loja loja, Evento evento)
        {
            await envia<Evento>("POST", $"eventos/{evento.id}/completo", new { lojaId = loja.id }, token).ConfigureAwait(false);
        }

        /// <summary>
        /// The highest sale this device has sent to the cloud, or null when it has sent none.
        /// </summary>
        public Task<LastMovimento> getLastMovimento(Token token, Loja loja, Equipamento equipamento)
        {
            return get<LastMovimento>($"ultimoMovimento?loja={loja.id}&equipamento={equipamento.id}", token);
        }
    }
}
