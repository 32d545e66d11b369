/*
 * Stores NF-e documents in nota_fiscal_eletronica with their items in
 * nota_fiscal_eletronica_itens, and keeps the destination's financial titles and the nfe_lotes
 * transmission batches in step with them. retornaNFe loads a note together with its items and,
 * when it has a destination, its titles. save writes the header, rewrites all items and reconciles
 * the titles. UpdateStatus, UpdateCorrecao and the batch methods touch only transmission data.
 * Callers address notes by numero_nfe, while items and updates use cod_nfe.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using BLL;
using MySql.Data.MySqlClient;

namespace AcessoBD
{
    public class nfeDAO : clsNegocios
    {
        public nfeDAO()
            : base("nota_fiscal_eletronica", "", "")
        { }

        /// <summary>
        /// duplica a nfe passada, gerando <para>new_numero_nfe</para>
        /// </summary>
        /// <param name="numero_nfe">codigo da nota fiscal eletronica duplicada</param>
        public void DuplicarNota(string numero_nfe)
        {
            // Loads the full note, items included, so the copy carries the same items and totals.
            nfe objNFe = retornaNFe(numero_nfe);

            // Zeroing Cod_nfe makes save insert a new row instead of overwriting the source note.
            objNFe.Cod_nfe = 0;
            // The copy takes the next free number and fresh emission times. Its key, protocol,
            // correction letter and cancellation are cleared, so it starts again in Digitacao.
            objNFe.ObjIdent.NNF = ProximoNumero();
            objNFe.ObjIdent.DhEmi = objNFe.ObjIdent.DhSaiEnt = DateTime.Now;
            objNFe.Status = NFeStatus.Digitacao;
            objNFe.ObjIdent.ChaveAcesso = objNFe.ObjIdent.NProt = objNFe.Carta_correcao_nfe = objNFe.Cancelamento_nfe = "";
            objNFe.Sequencia_cc_nfe = 0;

            // Titles are passed as null with fichaFinanceira false, so no title is inserted,
            // updated or deleted. The copy's destination ends up with a null title list.
            save(objNFe, null, false);
        }

        public override DataTable Select(string cond, string colunas_add, string limit)
        {
            // Replaces colunas and wraps cond with a left join to cliente, so notes without a
            // destination still appear. Results are sorted by number, highest first.
            colunas = "nfe.numero_nfe as Numero, c.nome_cli as 'Destinatario', nfe.dt_emissao_nfe as 'Data Emissao', nfe.situacao_nfe as 'Situacao', nfe.valor_total_nfe as 'Total NFe'";

            cond = " nfe left join cliente c on nfe.cod_cli = c.cod_cli " +
                 cond + " order by 1 desc ";

            return base.Select(cond, colunas_add, limit);
        }

        public override bool Delete(string numero_nfe)
        {
            // A note that already has a model 55 batch in nfe_lotes is kept, and the method
            // returns false.
            if (Convert.ToInt32(clsAcessoDados.executar("SELECT COUNT(l.id) FROM nfe_lotes l WHERE l.nnf = '" + texto(numero_nfe) + "' AND l.mod = '55'").Rows[0][0]) > 0)
            {
                return false;
            }

            // Items and header are deleted in one transaction, and both statements match only
            // notes in Digitacao. A note in any other status stays in place, and the method still
            // returns true.
            clsAcessoDados.TransactionExecute(new string[] { "delete from nota_fiscal_eletronica_itens where cod_nfe = (select cod_nfe from nota_fiscal_eletronica where numero_nfe = '" + texto(numero_nfe) + "' and situacao_nfe = 'Digitacao')", "delete from nota_fiscal_eletronica where numero_nfe = '" + texto(numero_nfe) + "' and situacao_nfe = 'Digitacao'" });

            return true;
        }

        public static string Serie()
        {
            // Takes the series of the note with the highest cod_nfe. MIN over that single row
            // simply yields its value, and an empty table gives 1.
            return clsAcessoDados.executar("select IFNULL(MIN(serie_nfe), 1) from (select serie_nfe from nota_fiscal_eletronica order by cod_nfe desc limit 1) as temp").Rows[0][0].ToString();
        }

        public static nfe retornaNFe(string cod)
        {
            // Reads Rows[0] without checking, so an unknown number throws. The join brings the
            // destination's cliente columns into the same row.
            nfe objNFe = nfe.retornaNFe(clsAcessoDados.executar("select nfe.*, dest.* from nota_fiscal_eletronica nfe left join cliente dest on nfe.cod_cli = dest.cod_cli where numero_nfe = '" + texto(cod) + "'").Rows[0]);

            objNFe.ObjItems = retornaItens(objNFe.Cod_nfe);

            if (objNFe.ObjDest != null)
            {
                // Titles are matched by document type NFe and the note number, not by cod_nfe.
                objNFe.ObjDest.ObjTitulos = tituloDAO.titulosDocumento(titulo.tipoDocumento.NFe, objNFe.ObjIdent.NNF);
            }
            return objNFe;
        }

        private static List<itemNFe> retornaItens(int cod_nfe)
        {
            return itemNFe.retornaItensNFe(clsAcessoDados.executar("select * from nota_fiscal_eletronica_itens where cod_nfe = " + cod_nfe.ToString()));
        }

        private static string texto(object valor)
        {
            // Escapes text for use inside single quotes; null becomes an empty string.
            return MySqlHelper.EscapeString(Convert.ToString(valor));
        }

        public static void save(nfe objNFe, List<titulo> objTitulos, bool fichaFinanceira)
        {
            if (objNFe.Cod_nfe == 0) // nao existe, da um insert
            {
                // Values are positional in table column order. The status column always starts as
                // 'Digitacao', and the empty literals and the 0 fill the columns named by the
                // inline comments, which are not set from the object.
                clsAcessoDados.executar("INSERT INTO nota_fiscal_eletronica VALUES (0," +
                            objNFe.ObjIdent.CNF +
                            ", " + objNFe.ObjIdent.Mod +
                            ", " + objNFe.ObjIdent.Serie +
                            ", " + objNFe.ObjIdent.NNF +
                            ", '" + FormataBD.DataHora(objNFe.ObjIdent.DhEmi) + "'" +
                            ", " + objNFe.ObjIdent.TpNF +
                            ", '" + FormataBD.DataHora(objNFe.ObjIdent.DhSaiEnt) + "'" +
                            ", null" +//chave
                            ", " + objNFe.ObjIdent.TpEmis +
                            ", " + objNFe.ObjIdent.FinNFe +
                            ", '" + texto(objNFe.ObjIdent.NatOp) + "'" +
                            ", " + FormataBD.Codigo(objNFe.ObjForn) +
                            ", " + FormataBD.Codigo(objNFe.ObjDest) +
                            ", " + FormataBD.Codigo(objNFe.ObjIntermediador) +
                            ", 'Digitacao'" +
                            ", " + FormataBD.Decimal(objNFe.getTotalNFe()) +
                            ", " + FormataBD.Decimal(objNFe.Desconto_nfe) +
                            ", " + FormataBD.Decimal(objNFe.Frete_nfe) +
                            ", " + FormataBD.Decimal(objNFe.Seguro_nfe) +
                            ", " + FormataBD.Decimal(objNFe.Outras_despesas_nfe) +
                            ", ''" +//info_addnfe
                            ", ''" +//num_ped_nfe
                            ", ''" +//serie_ped_nfe
                            ", ''" +//data_ped_nfe
                            ", 0" +//num_ent
                            ", ''" +//ch_nfe_refer
                            ", '" + texto(objNFe.Info_add_nfe) + "'" +
                            "," + objNFe.ObjIdent.IdDest +
                            ", " + objNFe.Identificador_ie_dest_nfe +
                            ", " + FormataBD.Codigo(objNFe.ObjTransp.ObjTransp) +
                            ", " + objNFe.ObjTransp.ModFrete.ToString() +
                            ", " + objNFe.ObjTransp.QVol.ToString() +
                            ", '" + texto(objNFe.ObjTransp.Esp) + "'" +
                            ", '" + texto(objNFe.ObjTransp.Marca) + "'" +
                            ", '" + texto(objNFe.ObjTransp.NVol) + "'" +
                            ", " + FormataBD.Decimal(objNFe.ObjTransp.PesoL) +
                            ", " + FormataBD.Decimal(objNFe.ObjTransp.PesoB) +
                            ", '" + texto(objNFe.ObjIdent.RefNFe) + "'" +
                            ", " + objNFe.ObjIdent.IndFinal +
                            ", " + objNFe.ObjIdent.IndPres +
                            ", '" + texto(objNFe.ObsCont) + "'" +
                            ", " + FormataBD.Boolean(objNFe.VAproxTribZero) +
                            ", '" + texto(objNFe.TitulosPipe) + "'" +
                            ", '" + texto(objNFe.PagamentosPipe) + "'" +
                            ")");

                // Copies the generated key back so that the item inserts below point to the new
                // note.
                objNFe.Cod_nfe = clsAcessoDados.LastId();
            }
            else
            {
                // The header update and the deletion of every item run in one transaction. The
                // items are then inserted again from ObjItems, so the stored items match the
                // object after each save. Status is reset to Digitacao on every save.
                clsAcessoDados.TransactionExecute(new string[] {"UPDATE nota_fiscal_eletronica set" +
                            " modelo_nfe = " + objNFe.ObjIdent.Mod +
                            ", serie_nfe = " + objNFe.ObjIdent.Serie +
                            ", numero_nfe = " + objNFe.ObjIdent.NNF +
                            ", dt_emissao_nfe = '" + FormataBD.DataHora(objNFe.ObjIdent.DhEmi) + "'" +
                            ", tipo_doc_nfe = " + objNFe.ObjIdent.TpNF +
                            ", dt_hr_saida_nfe = '" + FormataBD.DataHora(objNFe.ObjIdent.DhSaiEnt) + "'" +
                            ", forma_emissao_nfe = " + objNFe.ObjIdent.TpEmis +
                            ", finalidade_nfe = " + objNFe.ObjIdent.FinNFe +
                            ", nat_ope_nfe = '" + texto(objNFe.ObjIdent.NatOp) + "'" +
                            ", cod_forn = " + FormataBD.Codigo(objNFe.ObjForn) +
                            ", cod_cli = " + FormataBD.Codigo(objNFe.ObjDest) +
                            ", cod_intermediador = " + FormataBD.Codigo(objNFe.ObjIntermediador) +
                            ", situacao_nfe = 'Digitacao'" +
                            ", valor_total_nfe = " + FormataBD.Decimal(objNFe.getTotalNFe()) +
                            ", desconto_nfe = " + FormataBD.Decimal(objNFe.Desconto_nfe) +
                            ", frete_nfe = " + FormataBD.Decimal(objNFe.Frete_nfe) +
                            ", seguro_nfe = " + FormataBD.Decimal(objNFe.Seguro_nfe) +
                            ", outras_despesas_nfe = " + FormataBD.Decimal(objNFe.Outras_despesas_nfe) +
                            ", info_add_nfe = '" + texto(objNFe.Info_add_nfe) + "'" +
                            ", identificador_operacao_nfe = " + objNFe.ObjIdent.IdDest +
                            ", identificador_ie_dest_nfe = " + objNFe.Identificador_ie_dest_nfe +
                            ", cod_transp = " + FormataBD.Codigo(objNFe.ObjTransp.ObjTransp) +
                            ", modFrete = " + objNFe.ObjTransp.ModFrete.ToString() +
                            ", qVol = " + objNFe.ObjTransp.QVol.ToString() +
                            ", esp = '" + texto(objNFe.ObjTransp.Esp) + "'" +
                            ", marca = '" + texto(objNFe.ObjTransp.Marca) + "'" +
                            ", nVol = '" + texto(objNFe.ObjTransp.NVol) + "'" +
                            ", pesoL = " + FormataBD.Decimal(objNFe.ObjTransp.PesoL) +
                            ", pesoB = " + FormataBD.Decimal(objNFe.ObjTransp.PesoB) +
                            ", nfe_ref = '" + texto(objNFe.ObjIdent.RefNFe) + "'" +
                            ", ind_final = " + objNFe.ObjIdent.IndFinal +
                            ", ind_pres = " + objNFe.ObjIdent.IndPres +
                            ", obsCont = '" + texto(objNFe.ObsCont) + "'" +
                            ", vAproxTribZero = " + FormataBD.Boolean(objNFe.VAproxTribZero) +
                            ", pagamentos = '" + texto(objNFe.PagamentosPipe) + "'" +
                            ", titulos = '" + texto(objNFe.TitulosPipe) + "'" +
                            " where cod_nfe = " + objNFe.Cod_nfe.ToString(), "delete from nota_fiscal_eletronica_itens where cod_nfe = " + objNFe.Cod_nfe.ToString() });
            }

            foreach (itemNFe objItem in objNFe.ObjItems)
            {
                // Each item row ends with the text returned by objItem.ObjFisco.getInsertNFe. No
                // closing parenthesis is added here, so it comes from that text. These inserts run
                // one by one, outside the transaction above.
                clsAcessoDados.executar("INSERT INTO nota_fiscal_eletronica_itens VALUES (0, " +
                                            objNFe.Cod_nfe.ToString() +
                                            ", " + objItem.Cod_prod.ToString() +
                                            ", '" + texto(objItem.CodigoProd) + "'" +
                                            ", '" + texto(objItem.Desc_prod) + "'" +
                                            ", " + FormataBD.Decimal(objItem.Valor_venda_it) +
                                            ", " + FormataBD.Decimal(objItem.Qtd_it) +
                                            ", " + FormataBD.Decimal(objItem.getValorTotalAlterado()) +
                                            ", " + FormataBD.Decimal(objItem.VDesc) +
                                            ", " + FormataBD.Decimal(objItem.VFrete) +
                                            ", " + FormataBD.Decimal(objItem.VOutro) +
                                            ", '" + texto(objItem.Unidade_it) + "'" +
                                            ", " + FormataBD.Decimal(objItem.ValorImposto) +
                                            ", '" + texto(objItem.PedidoCompra) + "'" +
                                            ", '" + texto(objItem.PedidoCompraItem.ToString()) + "'" +
                                            ", " + FormataBD.Decimal(objItem.VIPIDevol) +
                                            objItem.ObjFisco.getInsertNFe());
            }

            #region titulos financeiro
            // Titles are handled only when the note has a destination. fichaFinanceira decides
            // whether the database is changed; when it is true, objTitulos must not be null.
            if (objNFe.ObjDest != null)
            {
                if (fichaFinanceira)
                {
                    for (int i = 0; i < objTitulos.Count; i++)
                    {
                        // Position i of the new list is paired with position i of the stored list.
                        // A new title is inserted when no stored title exists at that position or
                        // the stored one has Cod_t 0. Otherwise it takes the stored Cod_t and is
                        // updated. For example, 3 stored and 2 new titles give two updates, and
                        // the third stored title is deleted below.
                        if ((i < objNFe.ObjDest.ObjTitulos.Count) && (objNFe.ObjDest.ObjTitulos[i].Cod_t == 0) || (i >= objNFe.ObjDest.ObjTitulos.Count))
                        {
                            tituloDAO.InsereTitulo(objTitulos[i]);
                        }
                        else
                        {
                            objTitulos[i].Cod_t = objNFe.ObjDest.ObjTitulos[i].Cod_t;
                            tituloDAO.Update(objTitulos[i]);
                        }
                    }

                    // Deletes the stored titles beyond the length of the new list.
                    for (int i = objTitulos.Count; i < objNFe.ObjDest.ObjTitulos.Count; i++)
                    {
                        tituloDAO.Delete(objNFe.ObjDest.ObjTitulos[i]);
                    }
                }

                // The destination's title list is replaced by the list passed in whether or not
                // fichaFinanceira is set, so passing null clears it.
                objNFe.ObjDest.ObjTitulos = objTitulos;
            }
            #endregion
        }

        public static void UpdateStatus(nfe objNFe)
        {
            // Writes only the key, protocols, cancellation and status, and leaves the header
            // values and items as they are.
            clsAcessoDados.executar("UPDATE nota_fiscal_eletronica set " +
                                       "chave_nfe = '" + texto(objNFe.ObjIdent.ChaveAcesso) + "'" +
                                       ", protocolo_recepcao_nfe = '" + texto(objNFe.ObjIdent.NRec) + "'" +
                                       ", protocolo_uso_nfe = '" + texto(objNFe.ObjIdent.NProt) + "'" +
                                       ", cancelamento_nfe = '" + texto(objNFe.Cancelamento_nfe) + "'" +
                                       ", situacao_nfe = '" + objNFe.Status.ToString() + "'" +
                                       " where cod_nfe = " + objNFe.Cod_nfe.ToString());
        }

        public static void UpdateCorrecao(nfe objNFe)
        {
            // Stores the latest correction letter text and its sequence number.
            clsAcessoDados.executar("UPDATE nota_fiscal_eletronica set " +
                                       "carta_correcao_nfe = '" + texto(objNFe.Carta_correcao_nfe) + "'" +
                                       ", sequencia_cc_nfe = " + objNFe.Sequencia_cc_nfe.ToString() +
                                       "  where cod_nfe = " + objNFe.Cod_nfe.ToString());
        }

        public static string ProximoNumero()
        {
            // Returns the highest numero_nfe plus one, or 1 when the table is empty.
            return clsAcessoDados.executar("select IFNULL(MAX(numero_nfe),0) + 1 from nota_fiscal_eletronica").Rows[0][0].ToString();
        }

        /// <summary>
        /// produtos agrupados comprados pelo correntista
        /// </summary>
        public static DataTable produtosCorrentistaCrediario(string data_ini, string data_fim, bool correntista, int cod_cli)
        {
            // Groups the client's non-deleted items between the two dates by product and sums
            // quantity and final total. correntista selects movement types 2 and 13; otherwise
            // type 10 is used.
            return clsAcessoDados.executar("select p.*, SUM(i.qtd_it) as quantidade, SUM(i.total_final_it) as total from" +
                    " itens i inner join produto p on i.cod_prod = p.cod_prod" +
                    " inner join movimento m on i.num_seq_ped = m.num_seq_ped" +
                    " where (date(i.dt_hr_it) between '" + texto(data_ini) + "' and '" + texto(data_fim) + "') and m.cod_tipo_mov in (" + (correntista ? "2, 13" : "10") + ") and i.deleta_it = 0 and m.cod_cli = " + cod_cli.ToString() + " group by i.cod_prod order by i.desc_prod");
        }

        /// <summary>
        /// produtos agrupados por determinada movimentacao
        /// </summary>
        public static DataTable produtosMOV(int mov)
        {
            // Same grouping and sums, restricted to one movement code, with deleted items
            // excluded.
            return clsAcessoDados.executar("select p.*, SUM(i.qtd_it) as quantidade, SUM(i.total_final_it) as total from" +
                    " itens i inner join produto p on i.cod_prod = p.cod_prod" +
                    " inner join movimento m on i.num_seq_ped = m.num_seq_ped" +
                    " where i.deleta_it = 0 and m.cod_mov = " + mov.ToString() + " group by i.cod_prod order by i.desc_prod");
        }

        public static void salvaLote(nfe objNFe)
        {
            // Inserts the batch and reads its id in the same call through LAST_INSERT_ID. The id
            // is stored in Lote_id so that updateLote can address the row later.
            objNFe.Lote_id = Convert.ToInt32(clsAcessoDados.executar(
                "INSERT INTO nfe_lotes VALUES " +
                "(NULL" +
                ", NOW()" +
                ", NULL" +
                ", NULL" +
                ", " + objNFe.ObjIdent.CNF +
                ", " + objNFe.ObjIdent.Mod +
                ", " + objNFe.ObjIdent.Serie +
                ", " + objNFe.ObjIdent.NNF +
                ", '" + FormataBD.DataHora(objNFe.ObjIdent.DhEmi) + "'" +
                ", " + objNFe.ObjIdent.TpNF +
                ", '" + texto(objNFe.ObjIdent.ChaveAcesso) + "'" +
                ");SELECT LAST_INSERT_ID();").Rows[0][0].ToString());
        }

        public static void updateLote(nfe objNFe)
        {
            // Relies on Lote_id, so salvaLote must have run first for this object. Null error or
            // XML values are written through FormataBD.String.
            clsAcessoDados.executar("UPDATE nfe_lotes SET" +
                " erro = " + FormataBD.String(objNFe.Lote_erro) +
                ", xml = " + FormataBD.String(objNFe.Lote_xml) +
                " where id = " + objNFe.Lote_id.ToString());
        }
    }
}
