/*
 * Works out the delivery-fee product for a customer, using one shared instance built on first use.
 * The constructor loads neighbourhood prices, keyed by their normalised names, and fetches the
 * template delivery product using the configured code. In cloud-fee mode it also loads distance
 * bands, and the base price is 0. Otherwise the base price is the product's own price.
 * getProdutoTaxa tries three sources in order: the neighbourhood price plus the base, then a
 * distance fee taken from the cache or fetched from the cloud, and then the flat base. Each result
 * is a clone, so callers can change it without affecting the template or the cache.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace CTRL
{
    public class ControlerBairrosEntrega
    {
        private static ControlerBairrosEntrega objControler = null;

        private BLL.produto objProdutoEntregaAutomatica = null;

        private Dictionary<String, decimal> objValorEntrega;

        private List<BLL.distancia> distancias;

        private API.nuvemAPI nuvemAPI;

        private decimal precoBase;

        private decimal valorPadrao;

        public decimal ValorPadrao
        {
            get { return valorPadrao; }
        }

        private Dictionary<string, BLL.produto> objCacheDistancias;

        /// <summary>
        /// This is true only when the product for the configured delivery code was found.
        /// </summary>
        public bool Pronto => objProdutoEntregaAutomatica != null;

        public bool TaxaPorBairro
        {
            // The fee is set per neighbourhood when delivery is enabled, a positive delivery code
            // is configured, and no distance bands are loaded.
            get { return CustomControls.Configuracao.pdvDelivery && CustomControls.Configuracao.pdvCodigoEntrega > 0 && (distancias == null || distancias.Count == 0); }
        }

        private ControlerBairrosEntrega()
        {
            objCacheDistancias = new Dictionary<string, BLL.produto>();

            //PREENCHER CACHE COM PREÇOS DOS BAIRROS
            objValorEntrega = new Dictionary<string, decimal>(StringComparer.InvariantCultureIgnoreCase);
            foreach (System.Data.DataRow dr in AcessoBD.bairrosDAO.getBairrosPrecos().Rows)
            {
                // Keys are stored without accents and in upper case, and the dictionary also
                // compares them ignoring case, so "São João" and "SAO JOAO" match.
                string bairro = getBairroNormalizado( dr[0].ToString() );
                decimal valor = Convert.ToDecimal(dr[1].ToString());
                // When the database returns a neighbourhood more than once, the first row's price
                // is kept.
                if (!objValorEntrega.Keys.Contains(bairro))
                {
                    objValorEntrega.Add(bairro, valor);
                }
            }

            objProdutoEntregaAutomatica = AcessoBD.pdvDAO.retornaProduto(CustomControls.Configuracao.pdvCodigoEntrega.ToString());
            if (objProdutoEntregaAutomatica != null)
            {
                valorPadrao = objProdutoEntregaAutomatica.Preco_vnd_prod;
            }
            if (CustomControls.Configuracao.pdvTaxaEntregaNuvem)
            {
                // distancias and nuvemAPI are set only here, so the distance path is reachable
                // only in cloud-fee mode.
                distancias = AcessoBD.distanciaDAO.getDistancias();
                nuvemAPI = new API.nuvemAPI();
                // With a base of 0, band values and neighbourhood values are used as the full fee.
                precoBase = 0M;
            }
            else
            {
                // Stored neighbourhood values are offsets from the product price. For example, a
                // price of 5 with a stored 3 gives a fee of 8.
                precoBase = valorPadrao;
            }
        }

        public static ControlerBairrosEntrega getControlerBairros()
        {
            if (objControler == null)
            {
                objControler = new ControlerBairrosEntrega();
            }
            return objControler;
        }

        public string getBairroNormalizado(string bairro)
        {
            return BLL.util.replaceAccents(bairro).ToUpper();
        }
        public String[] getBairros()
        {
            String[] arrBairros = new String[objValorEntrega.Count];
            objValorEntrega.Keys.Select(X => X.ToUpper()).ToArray().CopyTo(arrBairros, 0);
            return arrBairros;
        }

        public async Task<List<BLL.produto>> getTaxaDistancia(BLL.cliente cliente)
        {
            // Results are cached per address string for the lifetime of the instance, so the
            // remote distance is requested once per address.
            string enderecoAPI = cliente.getEnderecoAPIDistancia();
            if (objCacheDistancias.ContainsKey(enderecoAPI))
            {
                //RETORNAR OBJETO JÁ EXISTENTE
                BLL.produto p = (BLL.produto)objCacheDistancias[enderecoAPI].Clone();
                return new List<BLL.produto>() { p };
            }

            var distanciaMap = await nuvemAPI.Distancia(CustomControls.Configuracao.objUser, cliente);
            // This picks the first band, in list order, whose Km is greater than the measured
            // distance. With bands of 2, 5 and 10 km and a distance of 3.4 km, it picks the 5 km
            // band. A distance beyond every band falls back to the last band.
            var dist = distancias.Find(d => d.Km > distanciaMap.Kms);
            dist = dist == null ? distancias.Last() : dist;
            BLL.produto objProdutoEntregaAutomaticaDistancia = (BLL.produto)objProdutoEntregaAutomatica.Clone();
            // The distance text returned by the service is appended to the product description.
            objProdutoEntregaAutomaticaDistancia.Desc_final_prod += " " + distanciaMap.Text;
            objProdutoEntregaAutomaticaDistancia.Preco_vnd_prod = dist.Valor + precoBase;
            // The key is checked again because it may have been added while the remote call was
            // awaited, and Add would throw on a duplicate.
            if (!objCacheDistancias.ContainsKey(enderecoAPI))
            {
                objCacheDistancias.Add(enderecoAPI, objProdutoEntregaAutomaticaDistancia);
            }
            return new List<BLL.produto>() { objProdutoEntregaAutomaticaDistancia };

        }


        public List<BLL.produto> getProdutoTaxa(BLL.cliente cliente)
        {
            try
            {
                // If the template product was not found, this Clone fails, and the error is
                // wrapped and logged below.
                BLL.produto objProdutoEntregaAutomaticaCliente = (BLL.produto)objProdutoEntregaAutomatica.Clone();

                string bairro = getBairroNormalizado(cliente.Bairro_cli);

                if (objValorEntrega.ContainsKey(bairro))
                {
                    //RETORNA PRODUTO TAXA DE ENTREGA CONSIDERANDO PREÇO DO BAIRRO
                    objProdutoEntregaAutomaticaCliente.Preco_vnd_prod = objValorEntrega[bairro] + precoBase;
                    return new List<BLL.produto>()
                    {
                        objProdutoEntregaAutomaticaCliente
                    };
                }
                else
                {
                    // A distance is calculated only when bands exist, which also guarantees that
                    // nuvemAPI was created.
                    if (distancias != null && distancias.Count > 0)
                    {
                        string enderecoAPI = cliente.getEnderecoAPIDistancia();
                        if (objCacheDistancias.ContainsKey(enderecoAPI))
                        {
                            //RETORNA PRODUTO TAXA DE ENTREGA (DISTANCIA CALCULADA)
                            BLL.produto p = (BLL.produto)objCacheDistancias[enderecoAPI].Clone();
                            return new List<BLL.produto>()
                            {
                                p
                            };
                        }
                        else
                        {
                            // This blocks the calling thread until the asynchronous distance
                            // lookup finishes.
                            return getTaxaDistancia(cliente).GetAwaiter().GetResult();
                        }
                    }
                    else
                    {
                        //TAXA IGUAL PARA TODOS OS BAIRROS
                        objProdutoEntregaAutomaticaCliente.Preco_vnd_prod = precoBase;
                        return new List<BLL.produto>()
                        {
                            objProdutoEntregaAutomaticaCliente
                        };
                    }
                }

            }
            catch (Exception ex)
            {
                // A failure in any branch is wrapped with this message, appended to the log file,
                // and rethrown.
                var ex2 = new Exception("Erro ao recuperar taxa de entrega da nuvem", ex);
                BLL.Log.Append("LOG", "taxa entrega nuvem.txt", ex2);
                throw ex2;
            }

        }

        public void addBairro(string bairro, decimal valor)
        {
            // The stored value is relative to precoBase (the delivery product's price, or 0 with the
            // cloud fee), so adding precoBase back gives the entered fee. For example, with a
            // default of 5, entering 8 stores 3, and 3 + 5 = 8.
            valor = valor - precoBase;
            AcessoBD.bairrosDAO.saveBairro(bairro,valor);
            // The key is normalized, and an existing entry for the neighbourhood is replaced.
            objValorEntrega[getBairroNormalizado(bairro)] = valor;
        }
    }
}
