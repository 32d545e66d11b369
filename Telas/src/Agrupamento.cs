/*
 * Builds fixed lists of report grouping options, each pairing a display name with SQL text
 * fragments for a two-level grouped query. The inner fragments (Select1, GroupBy1) pick and group
 * source columns under short aliases. The outer fragments (Select2, GroupBy2) read those aliases,
 * rename them for display and regroup, and Where adds an optional condition. The two list methods
 * differ only in which timestamp feeds the Data and Hora entries, and getAgrupamentosGrupos
 * filters the products list down to four entries.
 */
using CustomControls;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Telas
{
    public class Agrupamento
    {
        /// <summary>
        /// Tela is the display name of an entry; for the Mesa/Comanda entry the same text is also
        /// the outer column alias and the outer group key.
        /// </summary>
        private string tela;
        private string select1ABC;
        private string select2ABC;
        private string groupBy1ABC;
        private string groupBy2ABC;
        private string where;
        /// <summary>
        /// Nothing here sets Selected, so it starts at 0.
        /// </summary>
        private int selected;

        public Agrupamento()
        {

        }
        /// <summary>
        /// Where defaults to an empty string, so every entry except CPF has an empty Where rather
        /// than null; the parameterless constructor leaves all strings null.
        /// </summary>
        public Agrupamento(string tela, string select1, string groupBy1, string select2, string groupBy2, string where = "")
        {
            this.tela = tela;
            this.select1ABC = select1;
            this.groupBy1ABC = groupBy1;
            this.select2ABC = select2;
            this.groupBy2ABC = groupBy2;
            this.where = where;
        }

        public string Tela { get => tela; set => tela = value; }
        public string Select1 { get => select1ABC; set => select1ABC = value; }
        public string GroupBy1 { get => groupBy1ABC; set => groupBy1ABC = value; }
        public string Select2 { get => select2ABC; set => select2ABC = value; }
        public string GroupBy2 { get => groupBy2ABC; set => groupBy2ABC = value; }
        public string Where { get => where; set => where = value; }
        public int Selected { get => selected; set => selected = value; }

        /// <summary>
        /// Its Data entry takes DATE(movimento.dt_hr_rec) and its Hora entry takes the earliest
        /// movimento.dt_hr_rec per order. Each call builds new objects, so callers may change them
        /// without affecting later calls.
        /// </summary>
        public static List<Agrupamento> getAgrupamentosProdutosRecebidos()
        {
            // The label is reused as Tela, as the alias of pedido.cmd_ped and as the outer group
            // key; with mesa_igual_comanda true the entry reads "cmd_ped as Mesa", grouped by
            // Mesa.
            string mc = Configuracao.mesa_igual_comanda ? "Mesa" : "Comanda";
            // Names in Select2 must match the aliases from Select1: Data reads dt, Produto reads
            // cp and pd. In Hora the inner level groups by pedido.num_seq_ped and gives each order
            // an hour band, a people count where null or 0 becomes 1, and an item count. The outer
            // level sums these per band, so an order with 0 people and 3 items adds 1 to
            // No.Pessoas and 3 to No.Itens. CPF alone sets Where, and its nnf takes
            // sat_cfe.cfe_numero, falling back to ecf_coo when that is null.
            List<Agrupamento> agrupamentos = new List<Agrupamento>() {
                new Agrupamento("Fornecedor", "cliente.nome_cli", "nome_cli", "nome_cli as Fornecedor", "Fornecedor"),

                new Agrupamento("Funcionario", "cliente.nome_cli", "nome_cli", "nome_cli as Funcionario", "Funcionario"),

                new Agrupamento("Cliente", "cliente.nome_cli", "nome_cli", "nome_cli as Cliente", "Cliente"),

                new Agrupamento("Bairro", "cliente.bairro_cli", "bairro_cli", "bairro_cli as Bairro", "Bairro"),

                new Agrupamento("Data", "DATE(movimento.dt_hr_rec) as dt", "dt", "dt as Data", "Data"),

                new Agrupamento("Hora", "DATE_FORMAT(MIN(movimento.dt_hr_rec), '%H:00 - %H:59') as hr, IF(pedido.numero_pessoas_ped IS NULL OR pedido.numero_pessoas_ped = 0, 1, pedido.numero_pessoas_ped) as noc, count(itens.id) as noi", "pedido.num_seq_ped",
                                "hr as Hora, SUM(noc) as \'No.Pessoas\', SUM(noi) as \'No.Itens\'",
                                 "Hora"),

                new Agrupamento("Produto", "produto.cod_prod as 'cp', itens.desc_prod as pd", "pd", "cp  as 'Cod.Produto', pd as Produto", "Produto"),

                new Agrupamento("ABC Produto", "produto.cod_prod as 'cp', itens.desc_prod as pd", "pd", "cp  as 'Cod.Produto', pd as Produto", "Produto"),

                new Agrupamento(mc, "pedido.cmd_ped", "cmd_ped", "cmd_ped as "+mc, mc),

                new Agrupamento("Movimento","tipo_movimento.desc_tipo_mov","desc_tipo_mov", "desc_tipo_mov as Movimento", "Movimento"),

                new Agrupamento("Grupo", "grupo.nome", "nome", "nome as Grupo", "Grupo"),

                new Agrupamento("Embalagem", "embalagem.desc_emb", "desc_emb", "desc_emb as Embalagem", "Embalagem"),

                new Agrupamento("CPF", "movimento.dt_hr_rec, IFNULL(sat_cfe.cfe_numero, pedido.ecf_coo) as nnf, pedido.num_seq_ped, pedido.cpf_cnpj", "nnf",
                                    "dt_hr_rec as Data, nnf as NNF, num_seq_ped as NSP, cpf_cnpj as 'CPF / CNPJ'",
                                    "NNF", "pedido.ecf_coo > 0 or sat_cfe.id is not null"),

                new Agrupamento("CFOP", "itens.cfop_estadual as cfop", "cfop", "cfop as CFOP", "CFOP"),

                new Agrupamento("Produto Detalhado", "itens.id, itens.num_seq_ped, tipo_movimento.desc_tipo_mov, pedido.cmd_ped, itens.cod_func, produto.cod_forn, movimento.cod_cli, itens.dt_hr_it, grupo.nome, itens.cod_prod, itens.desc_prod", "id",
                                "id as ID, num_seq_ped as NSP, desc_tipo_mov as Movimento, cmd_ped as "+ mc + ", cod_func as Funcionario, cod_forn as Fornecedor, cod_cli as Cliente, dt_hr_it as 'Data Hora', nome as Grupo, cod_prod as Codigo, desc_prod as Produto",
                                "ID"),

            };
            return agrupamentos;
        }

        /// <summary>
        /// Same entries in the same order as the received-products list, except that Data and Hora
        /// use the item timestamp itens.dt_hr_it; the CPF entry still selects movimento.dt_hr_rec.
        /// </summary>
        public static List<Agrupamento> getAgrupamentosProdutos()
        {
            string mc = Configuracao.mesa_igual_comanda ? "Mesa" : "Comanda";
            List<Agrupamento> agrupamentos = new List<Agrupamento>() {
                new Agrupamento("Fornecedor", "cliente.nome_cli", "nome_cli", "nome_cli as Fornecedor", "Fornecedor"),

                new Agrupamento("Funcionario", "cliente.nome_cli", "nome_cli", "nome_cli as Funcionario", "Funcionario"),

                new Agrupamento("Cliente", "cliente.nome_cli", "nome_cli", "nome_cli as Cliente", "Cliente"),

                new Agrupamento("Bairro", "cliente.bairro_cli", "bairro_cli", "bairro_cli as Bairro", "Bairro"),

                new Agrupamento("Data", "DATE(itens.dt_hr_it) as dt", "dt", "dt as Data", "Data"),

                new Agrupamento("Hora", "DATE_FORMAT(MIN(itens.dt_hr_it), '%H:00 - %H:59') as hr, IF(pedido.numero_pessoas_ped IS NULL OR pedido.numero_pessoas_ped = 0, 1, pedido.numero_pessoas_ped) as noc, count(itens.id) as noi", "pedido.num_seq_ped",
                                "hr as Hora, SUM(noc) as \'No.Pessoas\', SUM(noi) as \'No.Itens\'",
                                 "Hora"),

                new Agrupamento("Produto", "produto.cod_prod as 'cp', itens.desc_prod as pd", "pd", "cp  as 'Cod.Produto', pd as Produto", "Produto"),

                new Agrupamento("ABC Produto", "produto.cod_prod as 'cp', itens.desc_prod as pd", "pd", "cp  as 'Cod.Produto', pd as Produto", "Produto"),

                new Agrupamento(mc, "pedido.cmd_ped", "cmd_ped", "cmd_ped as "+mc, mc),

                new Agrupamento("Movimento","tipo_movimento.desc_tipo_mov","desc_tipo_mov", "desc_tipo_mov as Movimento", "Movimento"),

                new Agrupamento("Grupo", "grupo.nome", "nome", "nome as Grupo", "Grupo"),

                new Agrupamento("Embalagem", "embalagem.desc_emb", "desc_emb", "desc_emb as Embalagem", "Embalagem"),

                new Agrupamento("CPF", "movimento.dt_hr_rec, IFNULL(sat_cfe.cfe_numero, pedido.ecf_coo) as nnf, pedido.num_seq_ped, pedido.cpf_cnpj", "nnf",
                                    "dt_hr_rec as Data, nnf as NNF, num_seq_ped as NSP, cpf_cnpj as 'CPF / CNPJ'",
                                    "NNF", "pedido.ecf_coo > 0 or sat_cfe.id is not null"),

                new Agrupamento("CFOP", "itens.cfop_estadual as cfop", "cfop", "cfop as CFOP", "CFOP"),

                new Agrupamento("Produto Detalhado", "itens.id, itens.num_seq_ped, tipo_movimento.desc_tipo_mov, pedido.cmd_ped, itens.cod_func, produto.cod_forn, movimento.cod_cli, itens.dt_hr_it, grupo.nome, itens.cod_prod, itens.desc_prod", "id",
                                "id as ID, num_seq_ped as NSP, desc_tipo_mov as Movimento, cmd_ped as "+ mc + ", cod_func as Funcionario, cod_forn as Fornecedor, cod_cli as Cliente, dt_hr_it as 'Data Hora', nome as Grupo, cod_prod as Codigo, desc_prod as Produto",
                                "ID"),

            };
            return agrupamentos;
        }

        /// <summary>
        /// Matching is exact and case-sensitive on Tela, so renaming one of these four entries in
        /// getAgrupamentosProdutos drops it from this list. The result keeps the products list's
        /// order.
        /// </summary>
        public static List<Agrupamento> getAgrupamentosGrupos()
        {
            string[] grupos = { "Fornecedor", "Produto", "Grupo", "Embalagem" };
            return getAgrupamentosProdutos().Where(i => grupos.Contains(i.tela)).ToList();
        }
    }
}
