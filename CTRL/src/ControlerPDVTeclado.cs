/*
 * Configures the base point-of-sale controller from the saved settings (scale model, port, speed
 * and delay, description editing, machine number, automatic-sale options) and replaces its message
 * texts with full-length Portuguese versions.
 */
namespace CTRL
{
    public class ControlerPDVTeclado : ControlerPDV
    {
        public ControlerPDVTeclado(bool balanca, bool funcionario, int tempoPopupProduto) :
            base(balanca, CustomControls.Configuracao.balanca_modelo, funcionario, CustomControls.Configuracao.altera_descricao,
            CustomControls.Configuracao.balanca_porta, CustomControls.Configuracao.balanca_velocidade, CustomControls.Configuracao.balanca_delay,
            tempoPopupProduto, CustomControls.Configuracao.numero_maquina, CustomControls.Configuracao.venda_automatica_passa_comanda, CustomControls.Configuracao.venda_automatica_cod_prod.ToString())
        {
            // These texts override the base defaults; the terminal controller sets shorter
            // versions of the same fields.
            comandaConferenciaImpressa = "CONF. IMPRESSA";
            comandaNaoExiste = "COMANDA NÃO EXISTE";
            comandaAberta = "COMANDA ABERTA NA MAQUINA ";
            funcionarioNaoExiste = "VENDEDOR NÃO EXISTE";
            funcionarioNaoAutorizado = "VENDEDOR NÃO POSSUI AUTORIZAÇÃO";
            produtoPorKilo = "PRODUTO POR KILO";
            itemDeletado = "ITEM DELETADO COM SUCESSO";
            comandaTrazida = "COMANDA TRAZIDA COM SUCESSO";
            erroDigitacao = "ERRO DE DIGITACÃO";
        }

        /// <summary>
        /// Receipt printing depends only on this configuration flag; getImpressora then picks the
        /// printer by the configured number.
        /// </summary>
        public override bool possuiImpressora() { 
            return CustomControls.Configuracao.caixa_impressora_cupom; 
        }

        public override Perifericos.Impressora getImpressora() 
        { 
            return Perifericos.Impressora.getImpressora(CustomControls.Configuracao.caixa_num_impressora);
        } 
    }
}
