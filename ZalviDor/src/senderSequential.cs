/*
 * Adds a starting cursor for senders that walk records in sequence. carregaUltimo must run before
 * the first sendQuery: it keeps a positive cursor, and otherwise takes the cloud's last code, or
 * MaxId when the cloud returns none.
 */
using BLL;
using System;
using System.Threading.Tasks;

namespace ZalviDor {
    public abstract class senderSequential : sender {

        public abstract long MaxId();
        protected abstract Task<iCodigo> getLastApi();

        public senderSequential(string recurso, Token token, Loja loja, Equipamento equipamento, DateTime data, string tabela = null, string nuvemId = "nuvemId", string pk = null) : base(recurso, token, loja, equipamento, data, tabela, nuvemId, pk ) {}

        public async Task carregaUltimo() {
            if( ultimo > 0 ) {
                return;
            }
            iCodigo last = await getLastApi();
            ultimo = last == null ? MaxId() : Convert.ToInt64(last.getCodigo());
        }
    }
}
