using System;
using System.Collections.Generic;

namespace BLL
{
    public class titulo : iItemPdv, iCodigo
    {
        #region PROPRIEDADES

        private int cod_t;
        /// <summary>
        /// Código do título.
        /// </summary>
        public int Cod_t
        {
            get { return this.cod_t; }
            set { this.cod_t = value; }
        }

        private int cod_cli;
        /// <summary>
        /// Código do cliente.
        /// </summary>
        public int Cod_cli
        {
            get { return this.cod_cli; }
            set { this.cod_cli = value; }
        }

        private conta_classificacao objContaClassificacao;
        /// <summary>
        /// Objeto da classe conta_classificacao.
        /// </summary>
        public conta_classificacao ObjContaClassificacao
        {
            get { return this.objContaClassificacao; }
            set { this.objContaClassificacao = value; }
        }
        private moeda objMoeda;
        /// <summary>
        /// Objeto da classe moeda.
        /// </summary>
        public moeda ObjMoeda
        {
            get { return this.objMoeda; }
            set { this.objMoeda = value; }
        }
        private cedente objCedente;
        /// <summary>
        /// Objeto da classe cedente.
        /// </summary>
        public cedente ObjCedente
        {
            get { return this.objCedente; }
            set { this.objCedente = value; }
        }

        private int titulo_vinculado_t;
        /// <summary>
        /// Título vinculado ao título.
        /// </summary>
        public int Titulo_vinculado_t
        {
            get { return this.titulo_vinculado_t; }
            set { this.titulo_vinculado_t = value; }
        }

        private DateTime dt_emissao_t;
        /// <summary>
        /// Data de emissão do título.
        /// </summary>
        public DateTime Dt_emissao_t
        {
            get { return this.dt_emissao_t; }
            set { this.dt_emissao_t = value; }
        }
        private DateTime dt_vencimento_t;
        /// <summary>
        /// Data de vencimento do título.
        /// </summary>
        public DateTime Dt_vencimento_t
        {
            get { return this.dt_vencimento_t; }
            set { this.dt_vencimento_t = value; }
        }
        private DateTime dt_pagamento_t;
        /// <summary>
        /// Data de pagamento do título.
        /// </summary>
        public DateTime Dt_pagamento_t
        {
            get { return this.dt_pagamento_t; }
            set { this.dt_pagamento_t = value; }
        }

        private DateTime dt_credito_t;
        /// <summary>
        /// Data de crédito do título.
        /// </summary>
        public DateTime Dt_credito_t
        {
            get { return this.dt_credito_t; }
            set { this.dt_credito_t = value; }
        }

        private decimal vlr_bruto_t;
        /// <summary>
        /// Valor bruto do título.
        /// </summary>
        public decimal Vlr_bruto_t
        {
            get { return this.vlr_bruto_t; }
            set { this.vlr_bruto_t = value; }
        }

        private decimal vlr_alteracao_t;
        /// <summary>
        /// Valor de alteração do título.
        /// </summary>
        public decimal Vlr_alteracao_t
        {
            get { return this.vlr_alteracao_t; }
            set { this.vlr_alteracao_t = value; }
        }

        private decimal vlr_alterado_t;
        /// <summary>
        /// Valor alterado do título.
        /// </summary>
        public decimal Vlr_alterado_t
        {
            get { return this.vlr_alterado_t; }
            set { this.vlr_alterado_t = value; }
        }

        private decimal vlr_recebido_t;
        /// <summary>
        /// Valor recebido do título.
        /// </summary>
        public decimal Vlr_recebido_t
        {
            get { return this.vlr_recebido_t; }
            set { this.vlr_recebido_t = value; }
        }

        private DateTime dt_baixa_t;
        /// <summary>
        /// Data de baixa do título.
        /// </summary>
        public DateTime Dt_baixa_t
        {
            get { return this.dt_baixa_t; }
            set { this.dt_baixa_t = value; }
        }
        private string motivo_baixa_t;
        /// <summary>
        /// Motivo de baixa do título.
        /// </summary>
        public string Motivo_baixa_t
        {
            get { return this.motivo_baixa_t; }
            set { this.motivo_baixa_t = value; }
        }

        private string descricao_t;
        /// <summary>
        /// Descrição do título.
        /// </summary>
        public string Descricao_t
        {
            get { return this.descricao_t; }
            set { this.descricao_t = value; }
        }

        private situacaoFinanceira situacao;
        /// <summary>
        /// Situação do título. Por padrão ele é uma especificação da situacaoFinanceira.
        /// </summary>
        public situacaoFinanceira Situacao
        {
            get { return this.situacao; }
        }

        private situacaoTitulo sitTitulo;
        /// <summary>
        /// Situação do título. Por padrão ele é uma especificação da situacaoTitulo.
        /// </summary>
        public situacaoTitulo SitTitulo
        {
            get { return this.sitTitulo; }
            set { this.sitTitulo = value; }
        }

        private string tipo_documento_t;
        /// <summary>
        /// Tipo de documento. Por padrão ele é uma especificação da tipoDocumento.
        /// </summary>
        public string Tipo_documento_t
        {
            get { return this.tipo_documento_t; }
        }

        private int documento_t;
        /// <summary>
        /// Código do documento.
        /// </summary>
        public int Documento_t
        {
            get { return this.documento_t; }
            set { this.documento_t = value; }
        }

        private string tipo_pagamento_t;
        /// <summary>
        /// Tipo de pagamento. Por padrão ele é uma especificação da tipoPagamento.
        /// </summary>
        public string Tipo_pagamento_t
        {
            get { return this.tipo_pagamento_t; }
            set { this.tipo_pagamento_t = value; }
        }

        private int pagamento_t;
        /// <summary>
        /// Código do pagamento.
        /// </summary>
        public int Pagamento_t
        {
            get { return this.pagamento_t; }
            set { this.pagamento_t = value; }
        }

        private bool naoEfetuaDesconto;

        public bool NaoEfetuaDesconto
        {
            get { return naoEfetuaDesconto; }
            set { naoEfetuaDesconto = value; }
        }


        private movimento objMovimento;
        public movimento ObjMovimento
        {
            get { return objMovimento; }
            set { objMovimento = value; }
        }

        private string nossoNumero;
        /// <summary>
        /// Propriedade do Nosso Número para facilitar na geração de documentos.
        /// </summary>
        public string NossoNumero
        {
            get { return this.nossoNumero; }
            set { this.nossoNumero = value; }
        }


        #endregion

        #region CONSTRUTORES

        /// <summary>
        /// Contém todos os construtores do Título.
        /// </summary>
        /// <param name="cod_t">Código do título.</param>
        /// <param name="cod_cli">Código do cliente.</param>
        /// <param name="objContaClassificacao">Objeto de Conta Classificação.</param>
        /// <param name="objMoeda">Objeto de Moeda.</param>
        /// <param name="objCedente">Objeto de Cedente.</param>
        /// <param name="titulo_vinculado_t">Número do Título Vinculado.</param>
        /// <param name="dt_emissao_t">Data de Emissão do Título.</param>
        /// <param name="dt_vencimento_t">Data de Vencimento do Título.</param>
        /// <param name="dt_pagamento_t">Data de Pagamento do Título.</param>
        /// <param name="dt_credito_t">Data de Crédito do Título.</param>
        /// <param name="vlr_bruto_t">Valor Bruto do Título.</param>
        /// <param name="vlr_alteracao_t">Valor de Alteração do Título.</param>
        /// <param name="vlr_alterado_t">Valor Alterado do Título.</param>
        /// <param name="vlr_recebido">Valor Recebido do Título.</param>
        /// <param name="dt_baixa_t">Data de Baixa do Título.</param>
        /// <param name="motivo_baixa_t">Motivo de Baixa do Título.</param>
        /// <param name="descricao_t">Descrição do Título.</param>
        /// <param name="tipo_documento_t">Tipo do Documento existente no Título.</param>
        /// <param name="documento_t">Código do Documento existente no Título.</param>
        /// <param name="tipo_pagamento_t">Tipo do Pagamento existente no Título.</param>
        /// <param name="pagamento_t">Código do Pagamento existente no Título.</param>
        /// <param name="status">Situação do Título.</param>
        public titulo(string cod_t, string cod_cli, conta_classificacao objContaClassificacao, moeda objMoeda, cedente objCedente, string titulo_vinculado_t, string dt_emissao_t, string dt_vencimento_t, string dt_pagamento_t, string dt_credito_t, string vlr_bruto_t, string vlr_alteracao_t, string vlr_alterado_t, string vlr_recebido, string dt_baixa_t, string motivo_baixa_t, string descricao_t, string tipo_documento_t, string documento_t, string tipo_pagamento_t, string pagamento_t, string nossoNumero, string status)
        {
            // Every TryParse that fails leaves the field at its default: 0 for numbers and
            // amounts, DateTime.MinValue for dates. An unparsable due date therefore makes the
            // title Vencido.
            int.TryParse(cod_t, out this.cod_t);
            int.TryParse(cod_cli, out this.cod_cli);
            this.objContaClassificacao = objContaClassificacao;
            this.objMoeda = objMoeda;
            this.objCedente = objCedente;
            int.TryParse(titulo_vinculado_t, out this.titulo_vinculado_t);
            DateTime.TryParse(dt_emissao_t, out this.dt_emissao_t);
            DateTime.TryParse(dt_vencimento_t, out this.dt_vencimento_t);
            DateTime.TryParse(dt_pagamento_t, out this.dt_pagamento_t);
            DateTime.TryParse(dt_credito_t, out this.dt_credito_t);
            decimal.TryParse(vlr_bruto_t, out this.vlr_bruto_t);
            decimal.TryParse(vlr_alteracao_t, out this.vlr_alteracao_t);
            decimal.TryParse(vlr_alterado_t, out this.vlr_alterado_t);
            decimal.TryParse(vlr_recebido, out this.vlr_recebido_t);
            DateTime.TryParse(dt_baixa_t, out this.dt_baixa_t);
            this.motivo_baixa_t = motivo_baixa_t;
            this.descricao_t = descricao_t;
            this.tipo_documento_t = tipo_documento_t;
            int.TryParse(documento_t, out this.documento_t);
            this.tipo_pagamento_t = tipo_pagamento_t;
            int.TryParse(pagamento_t, out this.pagamento_t);
            this.nossoNumero = nossoNumero;
            // Convert.ToInt32 turns a null status into 0 (Nenhum), but throws on any non-numeric
            // text. The cast does not check range, so a number outside situacaoTitulo is stored as
            // it is.
            sitTitulo = (situacaoTitulo)Convert.ToInt32(status);
            // This must stay last, because it reads motivo_baixa_t, vlr_recebido_t and
            // dt_vencimento_t. Situacao has no setter and is only worked out in the constructors,
            // so setting those properties later does not update it.
            SituacaoFinanceira();
        }


        /// <summary>
        /// Construtor da Baixa da Nota Correntista.
        /// </summary>
        /// <param name="cod_cli">Código do Cliente.</param>
        /// <param name="cod_cc">Código Conta do Título.</param>
        /// <param name="dt_vencimento_t">Data do Vencimento.</param>
        /// <param name="vlr_bruto_t">Valor Bruto.</param>
        /// <param name="descricao_t">Descrição do Documento.</param>
        /// <param name="tipo">Tipo do Documento.</param>
        /// <param name="documento_t">Documento (Código de acordo com o Tipo.</param>
        public titulo(int cod_cli, string cod_cc, DateTime dt_vencimento_t, decimal vlr_bruto_t, string descricao_t, string tipo, int documento_t)
        {
            this.cod_cli = cod_cli;
            if (!string.IsNullOrEmpty(cod_cc))
            {
                // With no account code the classification object stays null. Callers must allow
                // for that.
                objContaClassificacao = new conta_classificacao(cod_cc, string.Empty);
            }
            this.dt_vencimento_t = dt_vencimento_t;
            // The emission date is the moment of creation, including the time of day.
            this.dt_emissao_t = DateTime.Now;
            // The altered value starts equal to the gross value, so list totals and MultaJuros
            // have a base before any calculation runs.
            this.vlr_bruto_t = this.vlr_alterado_t = vlr_bruto_t;
            this.descricao_t = descricao_t;
            this.tipo_documento_t = tipo;
            this.documento_t = documento_t;
            SituacaoFinanceira();
        }
        /// <summary>
        /// Construtor da Baixa da Nota Correntista.
        /// </summary>
        /// <param name="cod_cli">Código do Cliente.</param>
        /// <param name="cod_cc">Código Conta do Título.</param>
        /// <param name="dt_vencimento_t">Data do Vencimento.</param>
        /// <param name="vlr_bruto_t">Valor Bruto.</param>
        /// <param name="descricao_t">Descrição do Documento.</param>
        /// <param name="tipo">Tipo do Documento.</param>
        /// <param name="documento_t">Documento (Código de acordo com o Tipo.</param>
        public titulo(int cod_cli, string cod_cc, DateTime dt_vencimento_t, decimal vlr_bruto_t, string descricao_t, tipoDocumento tipo, int documento_t)
            : this(cod_cli, cod_cc, dt_vencimento_t, vlr_bruto_t, descricao_t, tipo.ToString(), documento_t)
        { }

        /// <summary>
        /// Construtor da Baixa da Nota Correntista.
        /// </summary>
        /// <param name="cod_cli">Código do Cliente.</param>
        /// <param name="dt_vencimento_t">Data do Vencimento.</param>
        /// <param name="vlr_bruto_t">Valor Bruto.</param>
        /// <param name="descricao_t">Descrição do Documento.</param>
        /// <param name="tipo">Tipo do Documento.</param>
        /// <param name="documento_t">Documento (Código de acordo com o Tipo.</param>
        public titulo(int cod_cli, DateTime dt_vencimento_t, decimal vlr_bruto_t, string descricao_t, tipoDocumento tipo, int documento_t)
            : this(cod_cli, string.Empty, dt_vencimento_t, vlr_bruto_t, descricao_t, tipo, documento_t)
        { }
        #endregion

        #region MÉTODOS

        /// <summary>
        /// Determina a situação do títlo e preenche a situacao.
        /// </summary>
        private void SituacaoFinanceira()
        {
            // Order sets precedence: a reason for the write-off makes the title Baixado even if
            // something was received, and any received amount makes it Pago whatever the due date.
            if (!String.IsNullOrEmpty(motivo_baixa_t))
            {
                situacao = situacaoFinanceira.Baixado;
            }
            else if (vlr_recebido_t > 0)
            {
                situacao = situacaoFinanceira.Pago;
            }
            else if (dt_vencimento_t >= DateTime.Now.Date)
            {
                situacao = situacaoFinanceira.A_Receber;
            }
            else
            {
                situacao = situacaoFinanceira.Vencido;
            }
        }
        /// <summary>
        /// Calcula o valor a receber com multa e juros. Preenche vlr_alteracao_t, vlr_alterado_t e vlr_recebido_t.
        /// </summary>
        /// <param name="multa">Multa da empresa.</param>
        /// <param name="juros">Juros da empresa.</param>
        public void calculaValorAReceber(decimal multa, decimal juros)
        {
            calculaValorAReceber(multa, juros, 0);
        }

        /// <summary>
        /// Calcula o valor a receber com base na porcentagem. Preenche vlr_alteracao_t, vlr_alterado_t e vlr_recebido_t.
        /// </summary>
        /// <param name="porcentagemAlteracao">Porcentagem Desconto.</param>
        public void calculaValorAReceber(int porcentagemAlteracao)
        {
            calculaValorAReceber(0, 0, porcentagemAlteracao);
        }

        /// <summary>
        /// Calcula o valor a receber com multa, juros e porcentagem. Preenche vlr_alteracao_t, vlr_alterado_t e vlr_recebido_t.
        /// </summary>
        /// <param name="multa">Multa da empresa.</param>
        /// <param name="juros">Juros da empresa.</param>
        /// <param name="porcentagemAlteracao">Porcentagem da alteração.</param>
        private void calculaValorAReceber(decimal multa, decimal juros, int porcentagemAlteracao)
        {
            // The percentage is added to the gross value, so a negative percentage gives a
            // reduction. For example, gross 200 at -5 gives -10.00 and an altered value of 190.
            // The int percentage is promoted to decimal, so no integer division occurs.
            vlr_alteracao_t = util.Arredondar(this.vlr_bruto_t * porcentagemAlteracao / 100, 2);
            vlr_alterado_t = vlr_bruto_t + vlr_alteracao_t;
            // Late fee and interest are based on the gross value, not the altered one, and use the
            // current clock. The same title gives a different total on a different day.
            vlr_recebido_t = vlr_alterado_t + getValorMulta(multa) + getValorJuros(juros);
        }

        /// <summary>
        /// Método que retorna o valor da multa baseado na porcentagem, e data atual.
        /// </summary>
        /// <param name="multa">Multa da empresa</param>
        /// <returns>Multa arredondada</returns>
        public decimal getValorMulta(decimal multa)
        {
            return getValorMulta(DateTime.Now, multa);
        }
        /// <summary>
        /// Método que retorna o valor da multa baseado na porcentagem e número de dias.
        /// </summary>
        /// <param name="data">Data para verificar o vencimento.</param>
        /// <param name="multa">Multa da empresa</param>
        /// <returns>Multa arredondada</returns>
        public decimal getValorMulta(DateTime data, decimal multa)
        {
            // The late fee is a flat percentage charged once, from the day after the due date
            // onward. For example, gross 150 at 2 gives 3.00.
            if (data.Date <= dt_vencimento_t) return 0;
            return util.Arredondar(this.vlr_bruto_t * multa / 100, 2);
        }

        /// <summary>
        /// Método que retorna o valor de juros baseado na porcentagem, e data atual.
        /// </summary>
        /// <param name="juros">Juros da empresa</param>
        /// <returns>Juros arredondado</returns>
        public decimal getValorJuros(decimal juros)
        {
            return getValorJuros(DateTime.Now, juros);
        }
        public decimal getValorJuros(DateTime data, decimal juros)
        {
            // This check uses the full date and time, while the day count below uses only the
            // date. A call later on the due day passes the check but counts 0 days and returns 0.
            if (data <= dt_vencimento_t) return 0;
            // The monthly rate is spread over 30 days and the day count is cut to a whole number.
            // For example, gross 300 at 3 with 10 days late gives 10 * 0.1 * 300 / 100 = 3.00.
            var total = (int)data.Date.Subtract(dt_vencimento_t).TotalDays * (juros / 30) * this.vlr_bruto_t / 100;
            return util.Arredondar(total, 2);
        }

        /// <summary>
        /// Retorna o desconto
        /// </summary>
        public decimal obterDesconto()
        {
            return this.vlr_alteracao_t;
        }

        /// <summary>
        /// Retorna multa + juros
        /// </summary>
        public decimal obterMultaJuros()
        {
            // This equals late fee plus interest only after calculaValorAReceber has filled
            // vlr_recebido_t. With nothing received it returns the negative of the altered value.
            return this.vlr_recebido_t - this.vlr_alterado_t;
        }

        public bool antecedenciaDias(int dias)
        {
            // Uses the current time, so the gap is fractional. For example, a title due in two
            // days at midnight, checked at noon, has 1.5 days and fails for dias = 2.
            return dt_vencimento_t.Subtract(DateTime.Now).TotalDays >= dias;
        }

        /// <summary>
        /// Determina se o título pode ou não ser alterado.
        /// </summary>
        /// <returns>Pode ser alterado ou não.</returns>
        public bool podeAlterar()
        {
            return this.situacao == situacaoFinanceira.A_Receber ||
                   this.situacao == situacaoFinanceira.Vencido;
        }
        /// <summary>
        /// Determina se o título pode ou não ser excluido.
        /// </summary>
        /// <returns>Pode ser excluido ou não.</returns>
        public bool podeExcluir()
        {
            // Any bank status other than Nenhum, such as PDF or Remessa, also blocks deletion,
            // even for an open title.
            return !(Situacao == situacaoFinanceira.Baixado ||
                        Situacao == situacaoFinanceira.Pago ||
                        SitTitulo != situacaoTitulo.Nenhum);
        }
        /// <summary>
        /// Determina se o título pode ou não ser baixado.
        /// </summary>
        /// <returns>Pode ser baixado ou não.</returns>
        public bool podeBaixar()
        {
            // Only Pago is excluded, so a title already Baixado still reports that it can be
            // written off.
            return (Situacao != situacaoFinanceira.Pago);
        }
        /// <summary>
        /// Determina se o título pode ou não ser emitido.
        /// </summary>
        /// <returns>Pode ser emitido ou não.</returns>
        public bool podeEmitir()
        {
            return (Situacao != situacaoFinanceira.Pago &&
                        Situacao != situacaoFinanceira.Baixado);
        }


        /// <summary>
        /// Determina se o título pode cancelar a emissão.
        /// </summary>
        public bool podeCancelarEmissao()
        {
            // Only the bank status is checked here. The financial situation plays no part.
            return SitTitulo != titulo.situacaoTitulo.Liquidado;
        }

        /// <summary>
        /// Determina se o título pode cancelar a baixa.
        /// </summary>
        /// <returns>Pode cancelar ou não.</returns>
        public bool podeCancelarBaixa()
        {
            return Situacao == situacaoFinanceira.Baixado;
        }

        /// <summary>
        /// Determina se o título pode cancelar o recebimento.
        /// </summary>
        /// <returns>Pode cancelar ou não.</returns>
        public bool podeCancelarRecebimento()
        {
            return Situacao == situacaoFinanceira.Pago;
        }


        /// <summary>
        /// Determina se a baixa do título será Correntista.
        /// </summary>
        public bool BaixaCorrentista()
        {
            // This compares stored text with enum names. It only matches when the type was stored
            // through tipoDocumento.ToString(), as the enum constructors do.
            return (this.tipo_documento_t == titulo.tipoDocumento.NFeCorrentista.ToString() ||
                        this.tipo_documento_t == titulo.tipoDocumento.CobrancaCorrentista.ToString());
        }

        #endregion

        #region ENUMS

        /// <summary>
        /// Contém as especificações de situações de um título no ponto de venda.
        /// </summary>
        public enum situacaoFinanceira { Baixado, Pago, A_Receber, Vencido, Emitido }

        /// <summary>
        /// Contém as especificações de situações de um título no contas a receber. The boleto
        /// code's names are the same states: a title is created PENDENTE (no bank state yet), its
        /// PDF makes it BOLETO_GERADO, the remittance EM_ANALISE, and the bank's confirmed entry
        /// leaves it Aguardando_Pagamento.
        /// </summary>
        public enum situacaoTitulo { Nenhum, PDF, Remessa, Entrada_confirmada, Entrada_rejeitada, Liquidado,
            PENDENTE = Nenhum, BOLETO_GERADO = PDF, EM_ANALISE = Remessa, Aguardando_Pagamento = Entrada_confirmada }

        /// <summary>
        /// Contém as especificações de tipos de documentos que um título pode ter.
        /// </summary>
        public enum tipoDocumento { FichaFinanceira, Crediario, NFe, NFeCorrentista, CobrancaCorrentista, itens }

        /// <summary>
        /// Contém as especificações de tipos de pagamentos que um título pode ter.
        /// </summary>
        public enum tipoPagamento { FichaFinanceira, RetornoBancario, Crediario, Dinheiro }

        #endregion

        #region INTERFACES

        public virtual int get_iItemPdv_Index()
        {
            return 0;
        }
        public string get_iItemPdv_Num()
        {
            return string.Empty;
        }
        public string get_iItemPdv_Quantidade()
        {
            // The POS list shows the due date in the quantity column, in two-digit-year format.
            return Dt_vencimento_t.ToString("dd/MM/yy");
        }
        public string get_iItemPdv_Descricao()
        {
            return situacao.ToString();
        }
        public string get_iItemPdv_ValorUnitario()
        {
            return string.Empty;
        }
        public string get_iItemPdv_ValorTotal()
        {
            // A zero received amount falls back to the altered value, so open titles show what is
            // owed.
            if (Vlr_recebido_t == 0) return util.FormataDecimal(Vlr_alterado_t);
            return util.FormataDecimal(Vlr_recebido_t);
        }
        public int get_iItemPdv_ComandaOriginal()
        {
            return 0;
        }
        public void is_iItemPdv_Consulta()
        { }
        public bool get_iItemPdv_Consulta()
        {
            return false;
        }

        public object getCodigo()
        {
            return Cod_t;
        }

        #endregion

        #region PROPRIEDADES EXTRAS

        public string EspecieMoeda
        {
            // Throws NullReferenceException when no currency object is set.
            get { return ObjMoeda.Desc_moeda; }
        }
        public decimal MultaJuros
        {
            get { return vlr_recebido_t - Vlr_alterado_t; }
        }
        public string Desc_00_75
        {
            // The description is served in 75-character slices for printed lines.
            get { return util.Substring(ref descricao_t, 00, 75); }
        }
        public string Desc_76_75
        {
            get { return util.Substring(ref descricao_t, 76, 75); }
        }
        public string Desc_151_75
        {
            get { return util.Substring(ref descricao_t, 151, 75); }
        }

        #endregion

    }
    /// <summary>
    /// Two titles are equal only when they have the same Cod_t. Unsaved titles, all with code 0,
    /// collapse into one. Null arguments throw.
    /// </summary>
    public class ComparadorTitulo : IEqualityComparer<titulo>
    {
        public bool Equals(titulo x, titulo y)
        {
            return x.Cod_t == y.Cod_t;
        }
        public int GetHashCode(titulo obj)
        {
            // The code itself is the hash, which agrees with Equals.
            return obj.Cod_t;
        }
    }
}
