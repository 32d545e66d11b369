/*
 * Finds the next deleted item that has no cloud id and lies past the resume point, then attaches
 * its deleting user, seller and product for sending. If either person is still pending in
 * senderCliente, it returns an empty Query so the item is tried again later.
 */
using AcessoBD;
using BLL;
using CustomControls;
using System;
using System.Linq;

namespace ZalviDor {
    /// <summary>
    /// Sends deleted items one at a time and stores the cloud id in itens.nuvemId.
    /// </summary>
    public class senderItemDeletado : sender {

        private senderCliente senderCliente;

        public senderItemDeletado(Token token, Loja loja, DateTime data, senderCliente senderCliente) : base("Movimento_produto_deletados", token, loja, null, data, "itens", "nuvemId", "id") {
            this.senderCliente = senderCliente;
        }

        protected override Query Next() {
            // Resumes after the highest item already holding a nuvemId; before any exists, starts
            // after the last item before Data.
            System.Data.DataTable rs = clsAcessoDados.executar("select i.*, i.cod_func as vendedor_cod, '' as vendedor_nome, d.motivo from itens i left join itens_deletados d on i.id = d.id_item where i.nuvemId is null and i.deleta_it = 1 and i.id > (SELECT IFNULL(MAX(id), (SELECT IFNULL(MAX(id), 0) from itens where dt_hr_it < '" + BLL.FormataBD.DataHora(Data) + "')) as last from itens where nuvemId > 0) limit 1");
            // When no deleted item is left past the resume point, the empty Query signals there is
            // nothing to send.
            if( rs.Rows.Count == 0 ) {
                return new Query();
            }
            itemDeletado itemDeletado = itemDeletado.retornaItemDeletado(rs.Rows[0]);
            // Both codes go in one lookup as a list text, for example seller 5 and deleter 7 give
            // "(5, 7)".
            var vendedores = clienteDAO.retornaClientes($"({itemDeletado.Vendedor_cod}, {itemDeletado.Func_del_it})");
            if( senderCliente.pendente( vendedores ) ) {
                return new Query();
            }
            // A code with no matching row falls back to Configuracao.objUser.
            itemDeletado.ObjDeletadoPor = vendedores.Where((f) => f.Cod_cli == itemDeletado.Func_del_it).FirstOrDefault() ?? Configuracao.objUser;
            itemDeletado.ObjVendedor = vendedores.Where((f) => f.Cod_cli == itemDeletado.Vendedor_cod).FirstOrDefault() ?? Configuracao.objUser;
            itemDeletado.ObjProduto = produtoDAO.retornaProduto(itemDeletado.Cod_prod);
            return new Query(itemDeletado);
        }
    }
}
