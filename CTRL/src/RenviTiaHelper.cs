/*
 * Turns an incoming ComandoVendeItens order into items on one or more tabs (comandas), writes them
 * to the database, sends each tab to the turnstile and queues kitchen tickets. Whether each of
 * these stages succeeded is recorded on the command, so a resent command skips the database and
 * turnstile stages once they have succeeded. converItens converts the incoming items: each becomes
 * a simple item, a per-product composition or a combo composition, with its add-ons attached by
 * position. DeletaItens removes items from a tab and queues cancellation tickets. Both paths build
 * per-printer tickets in the Imprime methods and hand them to the ControlerProducao instance.
 */
using BLL;
using CustomControls;
using RenviTia;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CTRL
{
    public static class RenviTiaHelper
    {

        public static string toJSON(object o)
        {
            // Booleans become 1 and 0 only when a comma follows them, e.g. {"a":true,"b":false}
            // becomes {"a":1,"b":false}, so a last member before a closing brace keeps its
            // literal.
            return util.JSONserialize(o).Replace(":true,", ":1,").Replace(":false,", ":0,");
        }

        private static comanda carregaComanda(int cmd)
        {
            comanda c = AcessoBD.pdvDAO.retornaComanda(cmd, false);
            // The title is fetched before the null check because the not-found message uses it.
            string Titulo = pdvHelper.getTituloComanda(c);
            
            if (c == null)
                throw new Exception(string.Format("{0} {1} não existe", Titulo, cmd));

            if (c.Bloqueada)
                throw new Exception(string.Format("{0} {1} bloqueada", Titulo, cmd));

            // A positive Stt_cmd is reported as the number of the machine holding the tab.
            if (c.Stt_cmd > 0)
                throw new Exception(string.Format("{0} {1} aberta na máquina {2}", Titulo, cmd, c.Stt_cmd));

            // The returned tab carries a fresh movement with its order and client. Its existing
            // payments are added only when partial payment is configured or the tab is prepaid.
            movimento m = new movimento(0, string.Empty);
            m.ObjPedido = c.ObjPedido;
            m.ObjCliente = c.ObjCliente;
            if (Configuracao.caixaPagamentoParcial || c.Prepaga) {
                m.ObjListMovimentoMoeda = AcessoBD.caixaDAO.getComandaPagamentos(c);
            }
            c.Titulo = Titulo;
            c.ObjMovimento = m;
            return c;
        }

        private static string getTabelaNome(int tabela)
        {
            // Indexes 0 to 3 map to the configured table names. Any other index, negatives
            // included, yields an empty string.
            switch (tabela)
            {
                case 0:
                    return Configuracao.tabela1;
                case 1:
                    return Configuracao.tabela2;
                case 2:
                    return Configuracao.tabela3;
                case 3:
                    return Configuracao.tabela4;
            }
            return string.Empty;
        }

        private static produto getProduto(List<produto> produtos, Item item, bool add = false)
        {
            // If the code is not found, the configured open-price product is used instead. The
            // method throws only when both are missing.
            produto _produto = produtos.Find(x => x.Cod_prod == item.produto);

            if (_produto == null)
            {
                _produto = produtos.Find(x => x.Cod_prod == Configuracao.cod_prod_preco);
                if (_produto == null)
                    throw new Exception(string.Format("Produto {0} e produto venda no preço {1} não existem!",
                        item.produto,
                        Configuracao.cod_prod_preco));
            }

            // A clone is returned, so the renaming and repricing below act on the copy and not on
            // the shared list. The open-price product takes the item's description as its name.
            // Otherwise, with add set, a non-empty description is prefixed, e.g. "extra" on
            // "cheese" gives "extra cheese". The price is always the item's unit price.
            produto p = (produto)_produto.Clone();
            if (p.Cod_prod == Configuracao.cod_prod_preco)
                p.Desc_final_prod = item.descricao;
            else if (add && item.descricao != string.Empty)
                p.Desc_final_prod = item.descricao + " " + p.Desc_final_prod;

            p.Preco_vnd_prod = p.Preco_vnd_prod = item.valor_unitario;

            return p;
        }

        private static void addAdicionais(List<produto> produtos, cliente vendedor, BLL.item itemRaiz, Item item)
        {
            if (item.adicionais == null || item.adicionais.Count == 0)
                return;

            // Each add-on becomes an itemAdicional tied to the root item, with its product name
            // prefixed by the add-on description.
            item.adicionais.Select(a => new itemAdicional(getProduto(produtos, a, true), vendedor, a.quantidade, itemRaiz)).ToList().ForEach(a => itemRaiz.addAdicional(a));
        }

        private static void addAdicionais(List<produto> produtos, cliente vendedor, iItemControler itemControler, List<Item> vinculados)
        {
            List<BLL.item> itens = itemControler.getItens();
            // Items and incoming entries are paired by position. getItens must list them in the
            // same order as vinculados (main entry first) and have at least as many, e.g. the
            // third entry's add-ons go onto the third item.
            for (int i = 0; i < vinculados.Count; i++)
            {
                addAdicionais(produtos, vendedor, itens[i], vinculados[i]);
            }
        }

        private static List<iItemControler> converItens(List<produto> produtos, cliente vendedor, List<Item> items)
        {
            List<iItemControler> l = new List<iItemControler>();

            foreach (var item in items)
            {
                iItemControler i = null;
                // The main entry and its linked entries form one list, main first, which drives
                // both the compositions and the add-on pairing.
                List<Item> vinculados = new List<Item>() { item };
                if (item.vinculados != null)
                    vinculados.AddRange(item.vinculados);

                //Composição de preços baseada em produto/combo
                if (item.produtoCombo > 0L)
                {
                    produto prodCombo = produtos.Find(p => p.Cod_prod == item.produtoCombo);
                    BLL.item _item = new BLL.item(prodCombo, vendedor, item.quantidade, item.tabela, string.Empty, false, item.cadeira, null);
                    List<combo_item> ci = vinculados.Select(v => new combo_item(prodCombo.Cod_prod,getProduto(produtos, v,false), v.valor_unitario)).ToList();
                    i = new itemComposto(_item, ci, vendedor, item.cadeira);
                }
                //Composição de preços por produto
                else if (item.vinculados != null && item.vinculados.Count>0)
                {
                    // Without a combo, linked entries form a per-product composition that carries
                    // the table name.
                    i = new BLL.itemComposto(vinculados.Select(v => getProduto(produtos, v, false)).ToList(), vendedor, item.quantidade, item.tabela, getTabelaNome(item.tabela), true, item.cadeira);
                }
                else
                {
                    i = new BLL.item(getProduto(produtos, item), vendedor, item.quantidade, item.tabela, string.Empty, false, item.cadeira, item.descricao);
                }

                addAdicionais(produtos, vendedor, i, vinculados);
                l.Add(i);
            }
            return l;
        }

        public static RenviTia.ComandoVendeItens VendeItensV5(ComandoVendeItens cmd)
        {
            try
            {
                // A command with Id 0 is saved before any processing, so it is recorded even if a
                // later step fails.
                if (cmd.Id == 0)
                {
                    AcessoBD.celularDAO.SalvaComando(cmd);
                }

                Pedido pedido = cmd.Pedido;

                // Busca de dados
                cliente vendedor = AcessoBD.pdvDAO.retornaVendedorRenviTia(pedido.vendedor);
                if (vendedor == null)
                    throw new Exception(string.Format("Vendedor {0} não existe", pedido.vendedor));

                // Loads every product code the order uses plus the open-price product, so
                // getProduto's fallback can be found.
                List<produto> produtos = AcessoBD.pdvDAO.retornaProdutos(pedido.getProdutosCodigos((Int64)Configuracao.cod_prod_preco),false);
                // This whole-order conversion is used only for KDS and printing. The per-tab
                // conversions below are the ones written to the database.
                List<iItemControler> itensProducao = converItens(produtos, vendedor, pedido.items);

                //Definição de comandas e cardapios
                List<comanda> comandas = new List<comanda>();
                // Every tab is loaded and validated before anything is written, so one missing,
                // blocked or busy tab aborts the whole order.
                foreach (Pedido p in pedido.getPedidos())
                {
                    comanda c = carregaComanda(p.comanda);                    
                    List<iItemControler> items = converItens(produtos, vendedor, p.items);
                    List<BLL.item> itens = items.SelectMany(i => i.getItens()).ToList();

                    //Vendas de cardápio requerem consumo mínimo
                    if (c.Prepaga)
                    {
                        // A prepaid tab must keep a non-negative balance after these items, e.g. a
                        // new balance of -12.5 reports "Falta R$ 12.50".
                        decimal saldo = c.ObjMovimento.PrepagoNovoSaldo(itens);
                        if (saldo < 0.0M)
                            throw new Exception(string.Format("{0} sem saldo.\r\nFalta R$ {1:0.00}", c, -saldo));
                    }

                    //Atribuição dos itens
                    c.ObjPedido.ObjItensC = items;
                    comandas.Add(c);
                }

                //Identificador de comanda
                comanda CmdGlobal = comandas.Find(c => c.Cod_cmd == pedido.comanda);
                // The tab matching the order's own tab code gets the order identifier, which is
                // written only when it changed.
                if (CmdGlobal.Identificador_cmd != pedido.identificador)
                {
                    CmdGlobal.Identificador_cmd = CmdGlobal.ObjPedido.Identificador_ped = pedido.identificador;
                    AcessoBD.pdvDAO.comandaIdentifica(CmdGlobal);
                }

                //Banco de dados
                if (!cmd.Banco)
                {
                    AcessoBD.pdvDAO.vendeItemsRenviTia(comandas);
                    cmd.Banco = true;
                    cmd.ExBancoDados = null;
                }

                //Catraca
                if(cmd.Banco && !cmd.Catraca)
                    try
                    {                        
                        BloqueiaComandas(comandas);
                        cmd.Catraca = true;
                        cmd.ExCatraca = null;
                    }
                    catch (Exception ex)
                    {
                        cmd.Catraca = false;
                        cmd.ExCatraca = ex;
                    }

                //Movimento
                if (cmd.Pedido.fechaCmd)
                    AcessoBD.caixaDAO.contadorMovimento(CmdGlobal.ObjPedido);

                //Impressora           
                if(cmd.Banco && !cmd.Producao && !cmd.Pedido.imprimeProducaoCaixa)
                    try
                    {
                        // auxA flattens the whole-order items, and auxB rebuilds the same sequence
                        // from the per-tab items, so the two align index by index.
                        List<BLL.item> auxA = itensProducao.SelectMany(i => i.getItensAll()).ToList();
                        // Each order item is paired with its copy in the first tab that holds it
                        // (getPedidos' rule), at its place among that tab's items.
                        List<BLL.item> auxB = pedido.items.SelectMany((it, k) =>
                        {
                            comanda c = comandas.First(t => pedido.naComanda(it, t.Cod_cmd));
                            // The position is the count of earlier order items that went to the
                            // same tab, e.g. if items 0 and 2 go to tab 5, item 2 maps to position
                            // 1 of tab 5's items.
                            return c.ObjPedido.ObjItensC[pedido.items.Take(k).Count(o => pedido.naComanda(o, c.Cod_cmd))].getItensAll();
                        }).ToList();

                        //Sequência e ID
                        for (int i = 0; i < auxA.Count; i++)
                        {
                            // Copies sequence, ID and time from the per-tab items, which were sent
                            // to the database, onto the print items.
                            auxA[i].Num_seq_ped = auxB[i].Num_seq_ped;
                            auxA[i].Id = auxB[i].Id;
                            auxA[i].Dt_hr_it = auxB[i].Dt_hr_it;
                        }

                        //KDS
                        if (Configuracao.KDS && auxA.Count > 0 && auxA.First().Id > 0)
                            ControlerKDS.adicionaProducao(itensProducao);

                        //Comprovantes
                        CmdGlobal.ObjPedido.Viagem = pedido.viagem;
                        // The main tab's order is given the whole-order items, so its tickets
                        // cover every tab in the order.
                        CmdGlobal.ObjPedido.ObjItensC = itensProducao;
                        ImprimeProducao(CmdGlobal);
                        cmd.Producao = true;
                        cmd.ExProducao = null;
                    }
                    catch (Exception ex)
                    {
                        cmd.Producao = false;
                        cmd.ExProducao = ex;
                    }

                // The command is saved with its stage flags after each full pass through the
                // stages.
                AcessoBD.celularDAO.SalvaComando(cmd);
            }
            catch (Exception ex)
            {
                Log.Write("LOG", "pallas de bolso.txt", ex);
                cmd.Banco = false;
                cmd.ExBancoDados = ex;
            }

            return cmd;
        }

        public static void DeletaItens(string func, string cmd, string itens)
        {
            comanda c = carregaComanda(Convert.ToInt32(cmd));
            cliente f = AcessoBD.clienteDAO.retornaCliente(func);
            if (f == null) throw new Exception("Erro ao deletar os itens. Funcionario " + func + " não existe.");

            // The first and last characters are dropped before splitting, so the text is expected
            // as e.g. "[12,15]". Each ID must exist on the tab.
            string[] arrItens = itens.Substring(1, itens.Length - 2).Split(',');
            List<iItemControler> iItemsProducao = new List<iItemControler>();
            List<item> itensPedido = c.ObjPedido.getItensAll();

            foreach (string strId in arrItens)
            {
                int id = Convert.ToInt32(strId);
                iItemControler ici = itensPedido.FirstOrDefault(i => i.Id == id);
                if (ici == null)
                    throw new Exception(string.Format("Erro ao deletar os itens. ID {0} não existe.", id));

                // A part of a composition is widened to its root, so the whole composition is
                // deleted; add-ons are deleted on their own.
                if (!(ici is itemAdicional))
                    ici = c.ObjPedido.getItemRaiz(ici);

                iItemsProducao.Add(ici);
            }

            //Seleciona IDs para deletar
            HashSet<int> ids = new HashSet<int>(
                iItemsProducao.SelectMany(ii => ii.getItens()).Select(i => i.Id));

            List<int> idsItem = ids.ToList();

            AcessoBD.celularDAO.deletaItens(func, c, idsItem, 0, string.Empty);

            //Remove da produção
            if (Configuracao.KDS)
                ControlerKDS.deletaProducao(iItemsProducao);

            ImprimeProducaoCancelamento(c, iItemsProducao, f);
        }

        public static void BloqueiaComandas(List<comanda> comandas)
        {
            if (Configuracao.catraca_possui)
            {
                foreach (comanda c in comandas)
                {
                    // Sends each tab code with the mode "C", and only when a turnstile is
                    // configured.
                    Perifericos.Catraca.xmlCatraca(c.Cod_cmd.ToString(), "C");
                }
            }
        }

        /// <summary>
        /// Gera comprovantes de cozinha
        /// </summary>
        public static void ImprimeProducao(comanda comanda)
        {
            try
            {
                // A null production list means there is nothing to print. A controller with parts
                // on printers 1 and 2 appears on both tickets, and items with printer 0 or less
                // produce no ticket.
                List<iItemControler> iItemsProducao = comanda.ObjPedido.getItensProducao();
                if (iItemsProducao == null) return;

                List<ImpressaoDoc> lsID = new List<ImpressaoDoc>();
                HashSet<int> disp = new HashSet<int>();

                foreach (iItemControler i in iItemsProducao)
                {
                    foreach (item ii in i.getItens())
                    {
                        int key = ii.Impressora_it;
                        // One ticket is made per distinct printer. Each ticket is given only the
                        // items for that printer.
                        if (key > 0 && !disp.Contains(key))
                        {
                            disp.Add(key);
                            var itensProducao = iItemsProducao
                                .Where(ic => ic.getItens().Any(a => a.Impressora_it == key)).ToList();

                            if (itensProducao.Count > 0)
                                lsID.Add(ImpressaoDoc.getProducao(Perifericos.Impressora.getImpressora(key), comanda.ObjCliente, comanda.ObjPedido, itensProducao, false, null));
                        }
                    }
                }

                // Tickets are queued on the shared ControlerProducao instance, not printed here.
                ControlerProducao.getInstance().AddRange(lsID);
            }
            catch (Exception ex)
            {
                // The original error is kept as InnerException, and VendeItensV5 stores the
                // wrapper as the printing stage's error.
                throw new Exception("Erro ao gerar comprovantes", ex);
            }
        }

        public static void ImprimeProducaoCancelamento(comanda comanda, List<iItemControler> iItemsProducao, cliente funcionario)
        {
            try
            {
                // Uses the same per-printer grouping as ImprimeProducao, but the tickets are
                // marked as cancellations with the employee's name. Nothing is generated when
                // pdvDeletaSemImprimir is set.
                if (Configuracao.pdvDeletaSemImprimir) return;

                List<ImpressaoDoc> lsID = new List<ImpressaoDoc>();
                HashSet<int> disp = new HashSet<int>();

                foreach (iItemControler i in iItemsProducao)
                {
                    foreach(item ii in i.getItens()){
                        int key = ii.Impressora_it;
                        if (key> 0 && !disp.Contains(key))
                        {
                            disp.Add(key);
                            var itensProducao = iItemsProducao
                                .Where(ic => ic.getItens().Any(a => a.Impressora_it == key)).ToList();

                            if (itensProducao.Count > 0)
                                lsID.Add(ImpressaoDoc.getProducao(Perifericos.Impressora.getImpressora(key), comanda.ObjCliente, comanda.ObjPedido, itensProducao, true, funcionario.Nome_cli));
                        }
                    }
                }

                ControlerProducao.getInstance().AddRange(lsID);
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao gerar comprovantes", ex);
            }
        }        
    }
}
