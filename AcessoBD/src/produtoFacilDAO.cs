/*
 * Restricts the product select to code, description, cost and sale price, ignoring the colunas_add
 * argument.
 */
namespace AcessoBD
{
	public class produtoFacilDAO : produtoDAO
	{
		public override System.Data.DataTable Select(string cond, string colunas_add, string limit)
		{
			return base.Select(cond, "p.cod_prod as Codigo, p.desc_final_prod as Descricao, p.preco_cst_prod as 'Preco de Custo', p.preco_vnd_prod as 'Preco de Venda'", limit);
		}
	}
}
