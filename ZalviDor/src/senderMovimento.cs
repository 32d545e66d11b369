/*
 * Uploads sales movements one at a time, advancing a cursor first set from the cloud's last
 * movement or from local records. Each movement is loaded with its session, client, currencies and
 * order items. If any of these still lacks a cloud id, it is queued on its own sender and the
 * movement is held back. Before resuming from the cloud's cursor, the local copy of that movement
 * is checked against the cloud's. The equipment id used for the first successful send is pinned,
 * so later runs cannot change it.
 */
using AcessoBD;
using BLL;
using CustomControls;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using static CustomControls.Configuracao;

namespace ZalviDor {
    public class senderMovimento : senderSequential {

        private senderCliente senderCliente;
        private senderMoeda senderMoeda;
        private senderCaixa senderCaixa;
        /// <summary>
        /// When set, the cloud's cursor is ignored, and the start must come from the locally
        /// recorded last sent movement.
        /// </summary>
        private bool reiniciaEnvio;
        public static string ERRO_BD_ATRASADO = "Erro grave no banco de dados!\r\nA Nuvem possui vendas que não existem nesse servidor!\r\nFoi restaurado um backup antigo no PC!";

        public senderMovimento(Token token, Loja loja, Equipamento equipamento, DateTime data, senderCliente senderCliente, senderMoeda senderMoeda, senderCaixa senderCaixa, bool reiniciaEnvio) : base("Movimentos", token, loja, equipamento, data) {
            this.senderCliente = senderCliente;
            this.senderMoeda = senderMoeda;
            this.senderCaixa = senderCaixa;
            this.reiniciaEnvio = reiniciaEnvio;
        }

        /// <summary>
        /// Fallback cursor: the last movement recorded as sent or, failing that, the highest code
        /// received before Data, so older movements are skipped.
        /// </summary>
        public override long MaxId() {
            int maxMovEnviado = caixaDAO.getUltimoMovEnviadoNuvem();
            if( maxMovEnviado > 0 ) {
                return maxMovEnviado;
            }
            // A restart requires a recorded last movement and fails rather than falling back to
            // the date.
            if( reiniciaEnvio ) {
                throw new Exception("Não existe o registo do ultimo movimento enviado para a nuvem!");
            }
            return Convert.ToInt32(clsAcessoDados.executar("SELECT IFNULL(MAX(cod_mov), 0) from movimento where dt_hr_rec < '" + BLL.FormataBD.DataHora(Data) + "'" ).Rows[0][0]);
        }

        protected override async Task<iCodigo> getLastApi() {

            // Returning null makes carregaUltimo use MaxId instead of the cloud's last movement;
            // reseller test stores take the same path.
            if( reiniciaEnvio ) {
                return null;
            }

            if( loja.TesteRevenda ) {
                return null;
            }

            LastMovimento last = await api.getLastMovimento(token, loja, equipamento);
            if( last != null ) {
                // Once an equipment id is pinned, the cloud's cursor is accepted only for that
                // same id.
                if( nuvemEquipIdFixo != 0 && nuvemEquipIdFixo != equipamento.id ) {
                    throw new Exception($"Equipamento id do computador não pode mudar. Foi enviado vendas com o id {nuvemEquipIdFixo} e agora esta usando o id {equipamento.id}.");
                }
                movimento mov = caixaDAO.getMovimento(2, last.mov);
                if( mov == null ) {
                    throw new Exception(ERRO_BD_ATRASADO + "\r\nÚltimo movimento da nuvem não existe nessa base de dados!" + $"\r\nNUVEM MOV: {last.mov}"); 
                }
                // Code, order sequence, amount and type must all match. Any difference means the
                // local database is behind the cloud, and sending stops with an error.
                if( mov.Cod_mov != last.mov || mov.ObjPedido.Num_seq_ped != last.nsp || mov.Valor_movimento != last.valor_movimento || mov.Cod_tipo_mov != last.tipoMovimentoId  ) {
                    throw new Exception(ERRO_BD_ATRASADO + "\r\nÚltimo movimento da nuvem não corresponde ao movimento existente nessa base de dados!" + $"\r\nNUVEM MOV: {last.mov} NSP: {last.nsp} R$: {last.valor_movimento} TIPO: {last.tipoMovimentoId}");
                }
            }
            return last;
        }

        protected override Query Next() {
            movimento movimento = caixaDAO.getMovimento((int)Ultimo, false);
            bool pendente = false;
            if( movimento != null ) {
                // A movement without a session gets null, which senderCaixa.pendente treats as not
                // pending.
                if(string.IsNullOrEmpty(movimento.ObjCaixa.Num_abt_cx)) {
                    movimento.ObjCaixa = null;
                }
                // Short-circuit: once one dependency is pending, the later pendente calls are
                // skipped, so their records are only queued on a later attempt.
                pendente = pendente || senderCaixa.pendente(movimento.ObjCaixa);
                pendente = pendente || senderCliente.pendente(movimento.ObjCliente);
                pendente = pendente || senderMoeda.pendente(movimento.ObjListMovimentoMoeda.Select(mm => mm.ObjMoeda).ToList());
                movimento.versao = VersaoPallasInt;
                movimento.equipamentoId = equipamento.id;
                foreach( movimento_moeda mm in movimento.ObjListMovimentoMoeda ) {
                    mm.ObjMov = movimento;
                }
                if( movimento.ObjPedido.Num_seq_ped > 0 && movimento.ObjPedido.ObjItens.Count > 0 ) {
                    movimento.nuvem_itens = movimento.ObjPedido.getItensAll();
                    movimento.nuvem_tipo_venda = tipoVenda(movimento.ObjPedido);
                    List<cliente> vendedores = clienteDAO.retornaClientes(util.getIDs(movimento.nuvem_itens.Select(i => i.Vendedor_cod.ToString()).ToList()));
                    pendente = pendente || senderCliente.pendente(vendedores);
                    List<produto> produtos = produtoDAO.retornaProdutosCodigo(util.getIDs(movimento.nuvem_itens.Select(i => i.Cod_prod.ToString()).ToList()));
                    foreach( item i in movimento.nuvem_itens ) {
                        i.Desc_prod = i.Desc_prod.Trim();
                        i.ObjMov = movimento;
                        // Items without a matching seller fall back to the configured user.
                        i.ObjVendedor = vendedores.FirstOrDefault(v => v.Cod_cli == i.Vendedor_cod) ?? Configuracao.objUser;
                        i.ObjProduto = produtos.Find((p) => p.Cod_prod == i.Cod_prod);
                    }
                }
            }
            // An empty query leaves the cursor unchanged, so the same movement is tried again
            // after its dependencies are sent.
            return pendente ? new Query() : new Query(movimento);
        }

        /// <summary>
        /// Checks run in order and the first match wins: totem first, then delivery (counted as
        /// BALCAO when no delivery-fee product is present), then negative or counter command
        /// numbers, then table. Because &amp;&amp; binds tighter than ||, mesa_igual_comanda alone
        /// makes every remaining order MESA.
        /// </summary>
        private string tipoVenda(pedido objPedido) {
            if( pdvHelper.isTotem(objPedido) ) {
                return "TOTEM";
            }
            if( pdvHelper.isDelivery(objPedido) ) {
                if( !objPedido.ObjItens.Any(i => i.Cod_prod == Configuracao.pdvCodigoEntrega) ) {
                    return "BALCAO";
                }
                return "DELIVERY";
            }
            if( objPedido.Cmd_ped < 0 || pdvHelper.isBalcao(objPedido.Cmd_ped) ) {
                return "BALCAO";
            }
            if( mesa_igual_comanda || !string.IsNullOrEmpty(objPedido.Identificador_ped) && objPedido.Identificador_ped.ToUpper().Contains("MESA") ) {
                return "MESA";
            }
            return "COMANDA";
        }

        protected override void OnSuccessSend(Query query) {

            // Pins the equipment id on the first successful send, both in the machine
            // configuration and in memory.
            if( nuvemEquipIdFixo == 0 ) { 
                CustomControls.Configuracao.setConfigMaquina(93, equipamento.id.ToString());
                nuvemEquipIdFixo = equipamento.id;
            }
            // The pairing of local and cloud ids is stored in movimento_nuvem, since no table was
            // passed to the base for the write-back.
            clsAcessoDados.executar($"insert into movimento_nuvem values ({query.MaxId}, {query.NuvemId})");
        }
    }
}
