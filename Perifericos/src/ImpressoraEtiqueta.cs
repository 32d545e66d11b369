/*
 * Fills label templates and sends them to the printer queue named "Etiqueta". Templates are files
 * under Configuracao.pathData in Etiquetas\Retaguarda or Etiquetas\PDV. setEtiqueta loads one into
 * etiquetaModelo, and this must happen before getPeso or any imprimir call. Each imprimir overload
 * copies the template, replaces "+NAME" placeholders with product, employee, supplier or client
 * data through substitui, and passes the result to the private imprimir(string). A placeholder may
 * be followed by options that getConfig reads: two digits for a maximum length, LF to stop at the
 * value's first line break, and RI to restart the value from its beginning.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BLL;
using System.IO.Ports;
using Perifericos;
using CustomControls;
using System.Printing;

namespace Perifericos
{
    public class ImpressoraEtiqueta
    {
        //campos
        const string DESC = "+DESC";
        const string GRADE = "+GRADE";
        const string GRADE_NUMERO = "+GRADE-NUMERO";
        const string INGR = "+INGR";
        const string CODBAR = "+CODBAR";
        const string CODIGO = "+CODIGO";
        const string CODAUX = "+CODAUX";
        const string PRECO = "+PRECO";
        const string PRECO_100G = "+PRECO_100G";
        const string PESO = "+PESO";
        const string TARA = "+TARA";
        const string TOTAL = "+TOTAL";
        const string UNI2 = "+UNI2";
        const string UNIDADE = "+UNIDADE";
        const string DATAFAB = "+DATAFAB";
        const string DATAVAL = "+DATAVAL";
        const string QTD_MIN2 = "+QTD-MIN2";
        const string QTD_MIN3 = "+QTD-MIN3";
        const string QTD_MIN4 = "+QTD-MIN4";
        const string PRECO2 = "+PRECO2";
        const string PRECO3 = "+PRECO3";
        const string PRECO4 = "+PRECO4";
        const string PRECO_SEM_PROMO = "+PRECO_SEM_PROMO";
        const string PRECO_SEM_PROMO2 = "+PRECO_SEM_PROMO2";
        const string PRECO_SEM_PROMO3 = "+PRECO_SEM_PROMO3";
        const string PRECO_SEM_PROMO4 = "+PRECO_SEM_PROMO4";
        const string PROMO_DESCONTO = "+PROMO_DESCONTO";
        const string PROMO_ATE_DATA = "+PROMO_ATE_DATA";
        const string PROMO_ATE_HORA = "+PROMO_ATE_HORA";
        const string QTD = "+QTD";
        const string FUNC_CODIGO = "+FUNC-CODIGO";
        const string FUNC_NOME = "+FUNC-NOME";
        const string FUNC_CPF = "+FUNC-CPF";
        const string FORN_CODIGO = "+FORN-CODIGO";
        const string FORN_NOME = "+FORN-NOME";
        const string FORN_CPF = "+FORN-CPF";
        const string CLI_CODIGO = "+CLI-CODIGO";
        const string CLI_NOME = "+CLI-NOME";
        const string CLI_CPF = "+CLI-CPF";
        const string CLI_END = "+CLI-END";
        const string CLI_NUM = "+CLI-NUM";
        const string CLI_COMP = "+CLI-COMP";
        const string CLI_BAIRRO = "+CLI-BAIRRO";
        const string CLI_CIDADE = "+CLI-CIDADE";
        const string CLI_CEP = "+CLI-CEP";
        const string CLI_UF = "+CLI-UF";

        private string path;        
        private string etiquetaModelo;
        /// <summary>
        /// Used for the +FUNC fields only when set; while it is null those placeholders stay in the
        /// printed text as written.
        /// </summary>
        private cliente objFuncionario;

        /// <summary>
        /// Taken from Configuracao.objUser at construction and used for the +FORN fields.
        /// </summary>
        private cliente objFornecedor;

        public cliente ObjFuncionario
        {
            get { return objFuncionario; }
            set { objFuncionario = value; }
        }

        public ImpressoraEtiqueta(bool retaguarda)
        {
            path = Path.Combine(Configuracao.pathData,
                                    "Etiquetas",
                                    (retaguarda) ? "Retaguarda" : "PDV");

            if (!Directory.Exists(path)) Directory.CreateDirectory(path);

            objFornecedor = Configuracao.objUser;
        }

        public string[] getEtiquetas()
        {
            // Returns file names only, sorted by name; files with any extension are listed.
            return new DirectoryInfo(path).GetFiles("*.*")
                    .OrderBy(f => f.Name).Select(f => f.Name).ToArray();
        }

        public bool getPeso()
        {
            // True when the loaded template has a +PESO placeholder; throws a
            // NullReferenceException if setEtiqueta has not run.
            return etiquetaModelo.Contains(PESO);
        }

        /// <summary>
        /// Lines are re-joined with CRLF, so every template, including its last line, ends in
        /// "\r\n"; getConfig relies on at least two characters following a placeholder.
        /// </summary>
        public void setEtiqueta(string nomeEtiqueta)
        {
            etiquetaModelo = string.Empty;
            string line;
            
            using (StreamReader sr = new StreamReader(path + "\\" + nomeEtiqueta))
            {
                while ((line = sr.ReadLine()) != null)
                {
                    etiquetaModelo += line + "\r\n";
                }
                
                sr.Close();
            }
        }

        public void imprimir(produto objProd, int qtd)
        {
            // Uses today as the manufacture date and today plus Dias_vld_prod days as the expiry
            // date, with zero tare and weight, so the non-weighed path is taken.
            imprimir(objProd, qtd, DateTime.Now, DateTime.Now.AddDays(objProd.Dias_vld_prod), 0, 0);
        }

        public void imprimir(produto objProd, int qtd, DateTime dataFabricacao, DateTime dataValidade, decimal tara, decimal peso)
        {
            // The four prices are read before setPromocaoDesconto runs, so the +PRECO_SEM_PROMO
            // fields keep these values whatever that call does, while +PRECO uses the price read
            // afterwards.
            decimal precoSemPromocao = objProd.Preco_vnd_prod;
            decimal preco2SemPromocao = objProd.Preco_vnd2_prod;
            decimal preco3SemPromocao = objProd.Preco_vnd3_prod;
            decimal preco4SemPromocao = objProd.Preco_vnd4_prod;
            // The price divided by 10, taken before the promotion step; 25.90 gives 2.59.
            decimal preco100G = objProd.Preco_vnd_prod / 10;

            if (objProd.getPromocaoVenda()) objProd.setPromocaoDesconto();

            string etiqueta = etiquetaModelo;
            string codBar, codigo;
            string preco = objProd.Preco_vnd_prod.ToString("0.00");
            string fab = dataFabricacao.ToString("dd/MM/yyyy");
            string val = dataValidade.ToString("dd/MM/yyyy");
            bool possuiPesagem = objProd.unidadeKilo();
            //nessa etiqueta a recomendação é a de colocar o código de barras PLU pois é na lateral do saco
            //se for a etiqueta do peso pode colocar o código de barras de outro tipo

            if (peso > 0)
            {
                // Net weight is gross minus tare. For a kilo product priced 20.00 with weight
                // 1.250 and tare 0.050, net is 1.200 and the total is 24.00.
                peso -= tara;
                decimal total;

                if (possuiPesagem)
                {
                    //para produtos de Kg
                    //calcular aqui no client enquadra mais para todos os perifericos em testes
                    total = BLL.util.Arredondar(objProd.Preco_vnd_prod * peso, 2);
                }
                else
                {
                    // Products not sold by the kilo get the unit price as the total and an empty
                    // +PRECO.
                    total = objProd.Preco_vnd_prod;
                    preco = string.Empty;
                }

                this.substitui(ref etiqueta, PESO, peso.ToString("0.000") + " kg");
                this.substitui(ref etiqueta, TOTAL, total.ToString("0.00"));

                // Both the barcode and the code fields get the 13-character code from codigo13.
                // +PESO and +TOTAL are only replaced in this branch.
                codigo = codigo13(objProd.Cod_prod, total);
                codBar = codigo; //os dois códigos são o código PLU
            }
            else
            {
                // Zero-padded to 8 digits, so 123 becomes "00000123"; +CODIGO gets the plain code.
                codBar = objProd.Cod_prod.ToString().PadLeft(8,'0'); //o código PLU no código de barras
                codigo = objProd.Cod_prod.ToString();
            }

            //campos
            this.substitui(ref etiqueta, DESC, BLL.util.getStringNoAccents(objProd.Desc_final_prod, true, false, false));
            // +GRADE-NUMERO must be replaced before +GRADE, because substitui matches with
            // Contains and +GRADE would otherwise consume the start of +GRADE-NUMERO.
            this.substitui(ref etiqueta, GRADE_NUMERO, objProd.getGradeNumero());
            this.substitui(ref etiqueta, GRADE, util.getStringNoAccents(objProd.Desc_grade_prod, true, false, false));
            this.substitui(ref etiqueta, INGR, util.getStringNoAccents(objProd.Ingredientes_prod, true, false, false));
            this.substitui(ref etiqueta, CODBAR, codBar);
            this.substitui(ref etiqueta, CODIGO, codigo);
            this.substitui(ref etiqueta, CODAUX, objProd.Cod_aux);
            this.substitui(ref etiqueta, UNI2, objProd.Uni_prod);
            this.substitui(ref etiqueta, UNIDADE, (possuiPesagem) ? "R$ kg:" : "Por unidade");
            this.substitui(ref etiqueta, TARA, tara.ToString("0.000") + " kg");
            this.substitui(ref etiqueta, DATAFAB, fab);
            this.substitui(ref etiqueta, DATAVAL, val);
            // The same prefix rule applies here: +PRECO_100G, +PRECO2 to +PRECO4 and every
            // +PRECO_SEM_PROMO field start with +PRECO, so they run before it. The numbered
            // +PRECO_SEM_PROMO fields also run before the plain one, and the +QTD-MIN fields run
            // before +QTD.
            this.substitui(ref etiqueta, PRECO_100G, preco100G.ToString("0.00"));
            this.substitui(ref etiqueta, PRECO2, objProd.Preco_vnd2_prod.ToString("0.00"));
            this.substitui(ref etiqueta, PRECO3, objProd.Preco_vnd3_prod.ToString("0.00"));
            this.substitui(ref etiqueta, PRECO4, objProd.Preco_vnd4_prod.ToString("0.00"));
            this.substitui(ref etiqueta, QTD_MIN2, objProd.Qtd_min_tab2.ToString("0.###"));
            this.substitui(ref etiqueta, QTD_MIN3, objProd.Qtd_min_tab3.ToString("0.###"));
            this.substitui(ref etiqueta, QTD_MIN4, objProd.Qtd_min_tab4.ToString("0.###"));
            this.substitui(ref etiqueta, PRECO_SEM_PROMO2, preco2SemPromocao.ToString("0.00"));
            this.substitui(ref etiqueta, PRECO_SEM_PROMO3, preco3SemPromocao.ToString("0.00"));
            this.substitui(ref etiqueta, PRECO_SEM_PROMO4, preco4SemPromocao.ToString("0.00"));
            this.substitui(ref etiqueta, PRECO_SEM_PROMO, precoSemPromocao.ToString("0.00"));
            this.substitui(ref etiqueta, PRECO, preco);
            this.substitui(ref etiqueta, PROMO_DESCONTO, objProd.Promocao_desconto.ToString("0.00"));
            this.substitui(ref etiqueta, PROMO_ATE_DATA, objProd.Promocao_ate.ToString("dd/MM/yy"));
            this.substitui(ref etiqueta, PROMO_ATE_HORA, objProd.Promocao_ate.ToString("HH:mm"));
            // qtd only fills the +QTD field; one label text is sent whatever qtd is.
            this.substitui(ref etiqueta, QTD, qtd.ToString());

            if (objFuncionario != null)
            {
                this.substitui(ref etiqueta, FUNC_CODIGO, objFuncionario.Cod_cli.ToString());
                this.substitui(ref etiqueta, FUNC_NOME, objFuncionario.Nome_cli);
                this.substitui(ref etiqueta, FUNC_CPF, objFuncionario.Cpf_cli);
            }

            if (objFornecedor != null)
            {
                this.substitui(ref etiqueta, FORN_CODIGO, objFornecedor.Cod_cli.ToString());
                this.substitui(ref etiqueta, FORN_NOME, objFornecedor.Nome_cli);
                this.substitui(ref etiqueta, FORN_CPF, objFornecedor.Cpf_cli);
            }

            this.imprimir(etiqueta);
        }

        public void imprimir(cliente objCli)
        {
            // Only the +CLI fields are replaced; product placeholders in the template are left as
            // written.
            string etiqueta = etiquetaModelo;

            this.substitui(ref etiqueta, CLI_CODIGO, objCli.Cod_cli.ToString());
            this.substitui(ref etiqueta, CLI_NOME, objCli.Nome_cli);
            this.substitui(ref etiqueta, CLI_CPF, objCli.Cpf_cli);
            this.substitui(ref etiqueta, CLI_END, objCli.Endereco_cli);
            this.substitui(ref etiqueta, CLI_NUM, objCli.Num_end_cli);
            this.substitui(ref etiqueta, CLI_COMP, objCli.Comp_cli);
            this.substitui(ref etiqueta, CLI_BAIRRO, objCli.Bairro_cli);
            this.substitui(ref etiqueta, CLI_CIDADE, objCli.Cidade_cli);
            this.substitui(ref etiqueta, CLI_CEP, objCli.Cep_cli);
            this.substitui(ref etiqueta, CLI_UF, objCli.Estado_cli);

            this.imprimir(etiqueta);
        }

        /// <summary>
        /// Replaces each occurrence of procura from left to right, giving each one the next part of
        /// the value, so a long text can spread over several fields. Example: the value "ARROZ TIPO
        /// 1 5KG" into "+DESC10" and then "+DESC" gives "ARROZ TIPO" and then "1 5KG".
        /// </summary>
        private void substitui(ref string etiqueta,string procura, string substitui)
        {
            // An empty search string is always contained, so the loop below would never end.
            if (procura == string.Empty) return;

            string copia = substitui;

            //o campo pode aparecer várias vezes na etiqueta, cada ocorrência é tratada no while
            //junto com as suas configurações (tamanho, line feed e reinício)
            while (etiqueta.Contains(procura))
            {
                int i = etiqueta.IndexOf(procura);
                Config c = getConfig(ref etiqueta, procura, i);

                //aqui que é feita a substituição de fato
                if (c.restart)
                {
                    //zera a string de substituição permitindo, por exemplo, preencher a descrição diversas vezes
                    //caso a descrição tenha mais do que o número de caracteres total do campo
                    substitui = copia;
                }

                // LF takes the value up to its first CRLF, or all of it when there is none;
                // "A\r\nB" puts "A" here and leaves "B" for the next occurrence.
                if (c.lineFeed)
                {
                    int j = substitui.IndexOf("\r\n");
                    if (j == -1) j = substitui.Length;

                    c.insert = j;
                }
                else
                {
                    // With no size, or a size of 00, the whole remaining value goes in.
                    if (c.insert == 0) c.insert = substitui.Length;                    
                }
                    
                // Removes the placeholder together with its option characters, as counted by
                // getConfig.
                etiqueta = etiqueta.Remove(i, c.remove);

                string insert = substitui.SubstringWeltalor(0, c.insert);

                // Line breaks inside the inserted piece become spaces, so the template's line
                // layout is kept. The used part is then cut from the value, leaving the rest for
                // the next occurrence.
                etiqueta = etiqueta.Insert(i, insert.Replace("\r\n", " ").Trim());
                substitui = substitui.Remove(0, insert.Length).Trim();
            }
        }

        /// <summary>
        /// Reads up to four characters after the placeholder. When four or fewer follow, only two
        /// are read: the size slot then falls on the placeholder's own last two characters, and
        /// only RI is still recognised. Example: "+DESC20RI" gives remove 9, size 20 and restart;
        /// "+DESCLF" gives remove 7 and line feed; RI may also stand directly after the name.
        /// </summary>
        private Config getConfig(ref string etiqueta, string procura, int i)
        {
            Config c = new Config();
            //essa parte serve para procurar as configurações dentro da etiqueta, 
            //elas vem logo após o campo: dois dígitos com o tamanho máximo, LF para line feed ou RI para reiniciar o texto
            //antes de pegar uma substring verifico se ela é pequena ou grande, isso ocorre ao chegar ao fim da etiqueta
            string ri;
            if (etiqueta.Length > (i + procura.Length) + 4)
                ri = etiqueta.Substring(i, procura.Length + 4);
            else
                ri = etiqueta.Substring(i, procura.Length + 2);

            string restart = ri.Substring(ri.Length-2).ToString(); //pega os últimos dois caracteres verificando se é igual ao RI
            string insert = ri.Substring(ri.Length-4, 2);

            c.remove = procura.Length;
            
            if (restart == "RI" || insert == "RI")
            {
                c.remove += 2;
                c.restart = true;
            }

            if (util.stringIsNumber(insert))
            {
                c.remove += 2;
                c.insert = Convert.ToInt32(insert);
            }
            else if (insert == "LF")
            {
                c.remove += 2;
                c.lineFeed = true;
            }

            return c;
        }

        /// <summary>
        /// Options for one placeholder occurrence. remove is how many characters to delete at the
        /// match. insert is the maximum number of value characters to place, with 0 meaning no
        /// limit. lineFeed and restart are the LF and RI flags.
        /// </summary>
        private struct Config
        {
            //campos
            public int remove;
            public int insert;
            public bool lineFeed;
            public bool restart;  
        }

        /// <summary>
        /// Builds "2", then the code zero-padded to Configuracao.etiqueta digits and right-padded
        /// to 6, then the total in cents padded to 5, then a final "0". With a width of 4, code 123
        /// and total 24.00 the result is "2" + "012300" + "02400" + "0" = "2012300024000". Both
        /// comma and dot are stripped, whatever the culture's decimal mark.
        /// </summary>
        private string codigo13(long codigo,decimal total)
        {
            string id = codigo.ToString().PadLeft(Configuracao.etiqueta, '0').PadRight(6, '0');
            return "2" + id +  total.ToString("0.00").Replace(",", "").Replace(".", "").PadLeft(5, '0') + "0";
        }

        private void imprimir(string etiqueta)
        {
            // A copy of the label is written to etiqueta-impressao.txt in the working directory
            // before the raw send; the file is overwritten on each print.
            File.WriteAllText("etiqueta-impressao.txt",etiqueta);
            RawPrinterHelper.SendStringToPrinter("Etiqueta",etiqueta);
        }
    }
}
