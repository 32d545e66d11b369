/*
 * Stand-in for CliSiTef (CliSiTef32I.dll), the card payment client that talks to the SiTef
 * server; NOT the real library. A payment host is not rebuilt here: this plain shared library
 * (libclisitef.so, mapped by the <dllmap> of CTRL.dll.config, the assembly that imports it) has only the
 * functions CTRL.CliSiTef calls and leads the interactive loop as ControllerSiTef reads it:
 * it asks for the card's data (commands 21 menu, 30 typed value, 34 amount), then approves with
 * the fields the code stores (NSU, authorisation code, modality, the customer's and the store's
 * receipt texts, field 1 last) or refuses an amount listed in the environment variable
 * CLISITEF_RECUSA (amounts in cents, e.g. "1313 2500"). Function 110 is the administrative menu
 * (communication test, reprint of the last receipt, cancellation of a confirmed payment), 111
 * the communication test alone.
 * Each confirmation or undo sent by FinalizaFuncaoSiTefInterativo is written to the journal
 * CliSiTef.log in the working folder, where the next NSU and the cancellations are looked up.
 * build: cc -shared -fPIC -O2 -o libclisitef.so clisitef.c
 */
#include <ctype.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>

#define CONTINUA 10000
#define RECUSADA 5
#define DIARIO "CliSiTef.log"
#define MAX_CAMPOS 20
#define TAM_VIA 2048

enum { PAGAMENTO, ADMINISTRATIVO };

static int configurado;
static char loja[16], terminal[16], servidor[64];
static long ultimo_nsu;
static char ultima_via_cliente[TAM_VIA], ultima_via_loja[TAM_VIA];

/* transactions approved and not yet confirmed or undone */
static struct { char cupom[24]; long nsu, centavos, original; } pendentes[16];
static int n_pendentes;

/* the transaction running in the interactive loop */
static struct {
    int ativa, operacao, funcao, etapa, aguarda, tipo, parcelas, retorno;
    long centavos, nsu, original;
    char cupom[24], cartao[24], validade[8];
    int n_campos, proximo_campo;
    int tipo_campo[MAX_CAMPOS];
    char valor_campo[MAX_CAMPOS][TAM_VIA];
} t;

static int *p_comando, *p_tipo;
static short *p_min, *p_max;
static char *p_buffer;
static int p_tamanho;

static int passo(int comando, int tipo, int minimo, int maximo, const char *texto, int pergunta)
{
    *p_comando = comando;
    *p_tipo = tipo;
    *p_min = (short)minimo;
    *p_max = (short)maximo;
    snprintf(p_buffer, p_tamanho, "%s", texto);
    t.aguarda = pergunta;
    return CONTINUA;
}

static int mensagem(const char *texto) { return passo(3, 0, 0, 0, texto, 0); }
static int pergunta(int comando, int tipo, int minimo, int maximo, const char *texto) { return passo(comando, tipo, minimo, maximo, texto, 1); }

static void campo(int tipo, const char *valor)
{
    t.tipo_campo[t.n_campos] = tipo;
    snprintf(t.valor_campo[t.n_campos++], TAM_VIA, "%s", valor);
}

static void reais(long centavos, char *s, size_t n) { snprintf(s, n, "%ld,%02ld", centavos / 100, centavos % 100); }

static int digitos(const char *s, size_t minimo, size_t maximo)
{
    size_t n = strlen(s);
    for (size_t i = 0; i < n; i++)
        if (!isdigit((unsigned char)s[i]))
            return 0;
    return n >= minimo && n <= maximo;
}

/* the card number's check digit (Luhn) */
static int cartao_valido(const char *c)
{
    if (!digitos(c, 13, 19))
        return 0;
    int soma = 0, dobra = 0;
    for (int i = (int)strlen(c) - 1; i >= 0; i--, dobra = !dobra) {
        int d = c[i] - '0';
        if (dobra && (d *= 2) > 9)
            d -= 9;
        soma += d;
    }
    return soma % 10 == 0;
}

static const char *bandeira(const char *c)
{
    if (c[0] == '4') return "VISA";
    if (c[0] == '5' || c[0] == '2') return "MASTERCARD";
    if (c[0] == '3') return "AMEX";
    return "ELO";
}

static int recusado(long centavos)
{
    const char *lista = getenv("CLISITEF_RECUSA");
    if (lista == NULL)
        return 0;
    for (const char *p = lista; *p;) {
        char *fim;
        long v = strtol(p, &fim, 10);
        if (fim == p) { p++; continue; }
        if (v == centavos)
            return 1;
        p = fim;
    }
    return 0;
}

static void diario(const char *acao, long nsu, const char *cupom, long centavos, long original)
{
    FILE *f = fopen(DIARIO, "a");
    if (f == NULL)
        return;
    fprintf(f, "%s nsu=%06ld cupom=%s valor=%ld original=%06ld\n", acao, nsu, cupom, centavos, original);
    fclose(f);
}

/* the amount of a confirmed payment with that NSU not yet cancelled, or -1 */
static long confirmada(long nsu)
{
    FILE *f = fopen(DIARIO, "r");
    char linha[256], acao[32], cupom[32];
    long n, valor = -1, v, o;
    if (f == NULL)
        return -1;
    while (fgets(linha, sizeof linha, f))
        if (sscanf(linha, "%31s nsu=%ld cupom=%31s valor=%ld original=%ld", acao, &n, cupom, &v, &o) == 5 && strcmp(acao, "CONFIRMADA") == 0) {
            if (n == nsu && o == 0)
                valor = v;
            if (o == nsu)
                valor = -1;
        }
    fclose(f);
    return valor;
}

static void agora(char *s, size_t n, const char *formato)
{
    time_t h = time(NULL);
    strftime(s, n, formato, localtime(&h));
}

/* the customer's and the store's receipts */
static void vias(const char *titulo, const char *detalhe, long autorizacao)
{
    char valor[32], data[32], corpo[TAM_VIA], cartao[32] = "";
    reais(t.centavos, valor, sizeof valor);
    agora(data, sizeof data, "%d/%m/%Y %H:%M:%S");
    if (t.cartao[0])
        snprintf(cartao, sizeof cartao, "************%s", t.cartao + strlen(t.cartao) - 4);
    snprintf(corpo, sizeof corpo,
             "LOJA %s  TERMINAL %s\n%s %s\n%s\n%s\nVALOR: R$ %s\nNSU: %06ld  AUTORIZACAO: %06ld\n%s\n",
             loja, terminal, titulo, t.cartao[0] ? bandeira(t.cartao) : "", cartao, detalhe, valor, t.nsu, autorizacao, data);
    char via[TAM_VIA];
    snprintf(via, sizeof via, "COMPROVANTE TEF - VIA CLIENTE\n%s%s", corpo, t.tipo == 2 ? "TRANSACAO AUTORIZADA COM SENHA\n" : "");
    campo(121, via);
    snprintf(ultima_via_cliente, TAM_VIA, "%s", via);
    snprintf(via, sizeof via, "COMPROVANTE TEF - VIA ESTABELECIMENTO\n%s%s", corpo, t.tipo == 3 ? "\nASSINATURA DO CLIENTE\n\n____________________________\n" : "");
    campo(122, via);
    snprintf(ultima_via_loja, TAM_VIA, "%s", via);
}

/* the fields of an approved transaction, field 1 (the confirmation data) last */
static void aprova(const char *modalidade, const char *texto, const char *descritivo)
{
    char s[64];
    t.nsu = ++ultimo_nsu;
    long autorizacao = (t.nsu * 7919 + t.centavos) % 1000000;
    if (t.operacao == PAGAMENTO) {
        campo(100, modalidade);
        campo(101, texto);
        campo(102, descritivo);
    } else {
        campo(110, modalidade);
        campo(111, texto);
        campo(112, descritivo);
        reais(t.centavos, s, sizeof s);
        campo(147, s);
        snprintf(s, sizeof s, "%06ld", t.original);
        campo(1321, s);
    }
    agora(s, sizeof s, "%Y%m%d%H%M%S");
    campo(105, s);
    snprintf(s, sizeof s, "%06ld", t.nsu);
    campo(133, s);
    campo(134, s);
    snprintf(s, sizeof s, "%06ld", autorizacao);
    campo(135, s);
    campo(156, t.cartao[0] ? bandeira(t.cartao) : "");
    campo(157, loja);
    snprintf(s, sizeof s, "%05d", t.cartao[0] ? (int)t.cartao[0] - '0' : 0);
    campo(158, s);
    vias(texto, descritivo, autorizacao);
    snprintf(s, sizeof s, "%s;%06ld", t.cupom, t.nsu);
    campo(1, s);
    if (n_pendentes < 16) {
        snprintf(pendentes[n_pendentes].cupom, sizeof pendentes[0].cupom, "%s", t.cupom);
        pendentes[n_pendentes].nsu = t.nsu;
        pendentes[n_pendentes].centavos = t.centavos;
        pendentes[n_pendentes++].original = t.original;
    }
    t.retorno = 0;
}

static int fim(int retorno)
{
    t.ativa = 0;
    *p_comando = 0;
    *p_tipo = 0;
    p_buffer[0] = 0;
    return retorno;
}

/* the fields, then the end of the transaction */
static int entrega(void)
{
    if (t.proximo_campo < t.n_campos) {
        int i = t.proximo_campo++;
        return passo(0, t.tipo_campo[i], 0, 0, t.valor_campo[i], 0);
    }
    return fim(t.retorno);
}

static int autoriza(void)
{
    char descritivo[64];
    if (recusado(t.centavos)) {
        diario("NEGADA", 0, t.cupom, t.centavos, 0);
        t.retorno = RECUSADA;
        return mensagem("Transação não autorizada");
    }
    if (t.tipo == 2)
        aprova("DEB", "Cartao de Debito", "DEBITO A VISTA");
    else {
        if (t.parcelas > 1)
            snprintf(descritivo, sizeof descritivo, "CREDITO PARCELADO %dX", t.parcelas);
        else
            snprintf(descritivo, sizeof descritivo, "CREDITO A VISTA");
        aprova("CRE", "Cartao de Credito", descritivo);
    }
    return mensagem("Transação aprovada");
}

static int pagamento(const char *r)
{
    switch (t.etapa) {
    case 0:
        if (t.funcao == 0) {
            t.etapa = 1;
            return pergunta(21, 0, 0, 0, "1:Cartão de Crédito;2:Cartão de Débito;");
        }
        t.tipo = t.funcao;
        t.etapa = 2;
        return pagamento(r);
    case 1:
        if (strcmp(r, "1") && strcmp(r, "2"))
            return pergunta(21, 0, 0, 0, "1:Cartão de Crédito;2:Cartão de Débito;");
        t.tipo = r[0] == '1' ? 3 : 2;
        t.etapa = 2;
        return pagamento(r);
    case 2: {
        char valor[32], texto[80];
        reais(t.centavos, valor, sizeof valor);
        snprintf(texto, sizeof texto, "%s  R$ %s", t.tipo == 2 ? "Cartão de Débito" : "Cartão de Crédito", valor);
        t.etapa = 20;
        return mensagem(texto);
    }
    case 20:
        t.etapa = 3;
        return pergunta(30, 512, 13, 19, "Digite o número do cartão");
    case 3:
        if (!cartao_valido(r))
            return pergunta(30, 512, 13, 19, "Cartão inválido. Digite o número do cartão");
        snprintf(t.cartao, sizeof t.cartao, "%s", r);
        if (t.tipo == 2) {
            t.etapa = 30;
            return pergunta(21, 0, 0, 0, "1:A Vista;");
        }
        t.etapa = 4;
        return pergunta(30, 513, 4, 4, "Data de vencimento (MMAA)");
    case 4:
        if (!digitos(r, 4, 4) || atoi((char[3]){r[0], r[1], 0}) < 1 || atoi((char[3]){r[0], r[1], 0}) > 12)
            return pergunta(30, 513, 4, 4, "Data inválida. Data de vencimento (MMAA)");
        snprintf(t.validade, sizeof t.validade, "%s", r);
        t.etapa = 5;
        return pergunta(30, 514, 3, 4, "Código de segurança");
    case 5:
        if (!digitos(r, 3, 4))
            return pergunta(30, 514, 3, 4, "Código inválido. Código de segurança");
        t.etapa = 6;
        return pergunta(21, 0, 0, 0, "1:À vista;2:Parcelado pelo estabelecimento;3:Parcelado pela administradora;");
    case 6:
        if (strcmp(r, "1") == 0) {
            t.parcelas = 1;
            t.etapa = 8;
            return mensagem("Crédito à vista");
        }
        if (strcmp(r, "2") && strcmp(r, "3"))
            return pergunta(21, 0, 0, 0, "1:À vista;2:Parcelado pelo estabelecimento;3:Parcelado pela administradora;");
        t.etapa = 7;
        return pergunta(30, 505, 1, 2, "Número de parcelas");
    case 7:
        t.parcelas = atoi(r);
        if (!digitos(r, 1, 2) || t.parcelas < 2 || t.parcelas > 12)
            return pergunta(30, 505, 1, 2, "De 2 a 12 parcelas. Número de parcelas");
        t.etapa = 8;
        return mensagem("Crédito parcelado");
    case 30:
        if (strcmp(r, "1"))
            return pergunta(21, 0, 0, 0, "1:A Vista;");
        t.etapa = 8;
        return mensagem("Senha digitada no pinpad");
    case 8:
        t.etapa = 9;
        return mensagem("Aguarde, transação em andamento...");
    case 9:
        t.etapa = 10;
        return autoriza();
    default:
        return entrega();
    }
}

static int administrativo(const char *r)
{
    char s[128];
    switch (t.etapa) {
    case 0:
        t.etapa = 1;
        return pergunta(21, 0, 0, 0, "1:Teste de comunicação;2:Reimpressão do último comprovante;3:Cancelamento de transação;");
    case 1:
        t.etapa = 10;
        agora(s, sizeof s, "%Y%m%d%H%M%S");
        if (strcmp(r, "1") == 0) {
            campo(105, s);
            char via[256], data[32];
            agora(data, sizeof data, "%d/%m/%Y %H:%M:%S");
            snprintf(via, sizeof via, "TESTE DE COMUNICACAO\nSITEF %s  LOJA %s  TERMINAL %s\nCOMUNICACAO OK\n%s\n", servidor, loja, terminal, data);
            campo(121, via);
            return mensagem("Teste de comunicação OK");
        }
        if (strcmp(r, "2") == 0) {
            campo(105, s);
            if (ultima_via_cliente[0]) {
                campo(121, ultima_via_cliente);
                campo(122, ultima_via_loja);
            }
            return mensagem(ultima_via_cliente[0] ? "Reimpressão do último comprovante" : "Não há comprovante para reimprimir");
        }
        if (strcmp(r, "3") == 0) {
            t.etapa = 2;
            return pergunta(30, 516, 1, 6, "NSU da transação a cancelar");
        }
        t.etapa = 1;
        return pergunta(21, 0, 0, 0, "1:Teste de comunicação;2:Reimpressão do último comprovante;3:Cancelamento de transação;");
    case 2:
        t.original = atol(r);
        t.etapa = 3;
        return pergunta(34, 146, 1, 12, "Valor da transação");
    case 3:
        t.centavos = atol(r);
        t.etapa = 10;
        if (t.centavos <= 0 || confirmada(t.original) != t.centavos) {
            t.retorno = RECUSADA;
            return mensagem("Transação não encontrada");
        }
        aprova("CNC", "Cancelamento de Cartao", "CANCELAMENTO");
        return mensagem("Transação cancelada");
    default:
        return entrega();
    }
}

int ConfiguraIntSiTefInterativoEx(const char *IPSiTef, const char *IdLoja, const char *IdTerminal, short Reservado, const char *ParametrosAdicionais)
{
    FILE *f;
    char linha[256];
    long n;
    if (IPSiTef == NULL || IPSiTef[0] == 0)
        return 1;
    if (IdLoja == NULL || IdLoja[0] == 0 || strlen(IdLoja) > 8)
        return 2;
    if (IdTerminal == NULL || strlen(IdTerminal) != 8)
        return 3;
    snprintf(servidor, sizeof servidor, "%s", IPSiTef);
    snprintf(loja, sizeof loja, "%s", IdLoja);
    snprintf(terminal, sizeof terminal, "%s", IdTerminal);
    /* NSUs go on from the journal's last one */
    if ((f = fopen(DIARIO, "r")) != NULL) {
        while (fgets(linha, sizeof linha, f))
            if (sscanf(linha, "%*s nsu=%ld", &n) == 1 && n > ultimo_nsu)
                ultimo_nsu = n;
        fclose(f);
    }
    configurado = 1;
    return 0;
}

int IniciaFuncaoSiTefInterativo(int Funcao, const char *Valor, const char *CupomFiscal, const char *DataFiscal, const char *HoraFiscal, const char *Operador, const char *ParamAdic)
{
    if (!configurado)
        return -1;
    if (Funcao != 0 && Funcao != 2 && Funcao != 3 && Funcao != 110 && Funcao != 111)
        return -3;
    if (CupomFiscal == NULL || DataFiscal == NULL || HoraFiscal == NULL)
        return -10;
    memset(&t, 0, sizeof t);
    t.operacao = Funcao >= 110 ? ADMINISTRATIVO : PAGAMENTO;
    t.funcao = Funcao;
    snprintf(t.cupom, sizeof t.cupom, "%s", CupomFiscal);
    /* the amount as the till writes it, "12,34" or "12.34" */
    for (const char *p = Valor ? Valor : ""; *p; p++)
        if (isdigit((unsigned char)*p))
            t.centavos = t.centavos * 10 + (*p - '0');
    if (t.operacao == PAGAMENTO && t.centavos <= 0)
        return -20;
    t.ativa = 1;
    return CONTINUA;
}

int IniciaFuncaoAASiTefInterativo(int Funcao, const char *Valor, const char *CupomFiscal, const char *DataFiscal, const char *HoraFiscal, const char *Operador, const char *ParamAdic, const char *Produtos)
{
    return IniciaFuncaoSiTefInterativo(Funcao, Valor, CupomFiscal, DataFiscal, HoraFiscal, Operador, ParamAdic);
}

int ContinuaFuncaoSiTefInterativo(int *Comando, int *TipoCampo, short *TamMinimo, short *TamMaximo, char *Buffer, int TamBuffer, int Continua)
{
    char resposta[256] = "";
    if (!t.ativa)
        return -9;
    p_comando = Comando;
    p_tipo = TipoCampo;
    p_min = TamMinimo;
    p_max = TamMaximo;
    p_buffer = Buffer;
    p_tamanho = TamBuffer;
    if (t.aguarda) {
        if (Continua == -1)
            return fim(-2);
        size_t n = strnlen(Buffer, TamBuffer);
        snprintf(resposta, sizeof resposta, "%.*s", (int)n, Buffer);
    }
    memset(Buffer, 0, TamBuffer);
    /* function 111 is the communication test without the menu */
    if (t.funcao == 111 && t.etapa == 0) {
        t.etapa = 1;
        return administrativo("1");
    }
    return t.operacao == PAGAMENTO ? pagamento(resposta) : administrativo(resposta);
}

int FinalizaFuncaoSiTefInterativo(short Confirma, const char *CupomFiscal, const char *DataFiscal, const char *HoraFiscal, const char *ParamAdic)
{
    if (!configurado)
        return -1;
    for (int i = 0; i < n_pendentes;) {
        if (strcmp(pendentes[i].cupom, CupomFiscal ? CupomFiscal : "") == 0) {
            diario(Confirma ? "CONFIRMADA" : "DESFEITA", pendentes[i].nsu, pendentes[i].cupom, pendentes[i].centavos, pendentes[i].original);
            pendentes[i] = pendentes[--n_pendentes];
        } else
            i++;
    }
    return 0;
}
