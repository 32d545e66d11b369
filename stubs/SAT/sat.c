/*
 * Stand-in for the SAT-CF-e device library ("SAT.dll", CTRL.SATDeclaracao): a plain native
 * library, built by .ci/run as SAT.dll beside the programs, as the vendor's library is copied and
 * renamed. It has only the entry points the code calls and answers each with the device's
 * pipe-separated reply text.
 *   The device's memory is the file "SAT memoria.txt" in the current folder, created on first use:
 * its activation code (12345678), serial number, the taxpayer registered in it, the number, key
 * and time of the last CF-e, and the last sale (the one CancelarUltimaVenda may cancel).
 *   A sale is emitted from the XML it is given: the items', totals' and change values summed, the
 * device's fields added (number, date, access key with its check digit, QR signature) and the
 * CF-e returned in base64. The QR signature is a digest of the QR data, not a signature with
 * the device's certificate, which is not here. There is no SEFAZ: the device reports it has
 * just communicated, so nothing waits to be sent.
 *   A wrong activation code, XML that does not parse or lacks the layout's groups, payments
 * below the total, or a cancellation of another sale than the last are refused with the
 * device's error codes.
 */
#include <stdarg.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>
#include <libxml/parser.h>
#include <libxml/tree.h>

#define MEMORIA "SAT memoria.txt"

/* The device's memory, key=value lines. */
static char codigo[64], serie[16], cUF[8], xNome[128], xFant[128], xLgr[128], nro[32], xBairro[64],
    xMun[64], CEP[16], ultima[256], ultimoCFe[64], ultimaEmissao[16];
static long numero;
static char *resposta; /* the last reply, kept until the next call */
static int sessaoResposta = -1;

static struct { const char *chave; char *valor; size_t tamanho; } campos[] = {
    {"codigoAtivacao", codigo, sizeof codigo}, {"numeroSerie", serie, sizeof serie}, {"cUF", cUF, sizeof cUF},
    {"xNome", xNome, sizeof xNome}, {"xFant", xFant, sizeof xFant}, {"xLgr", xLgr, sizeof xLgr},
    {"nro", nro, sizeof nro}, {"xBairro", xBairro, sizeof xBairro}, {"xMun", xMun, sizeof xMun},
    {"CEP", CEP, sizeof CEP}, {"ultimaVenda", ultima, sizeof ultima}, {"ultimaChave", ultimoCFe, sizeof ultimoCFe},
    {"ultimaEmissao", ultimaEmissao, sizeof ultimaEmissao}};
#define NCAMPOS (sizeof campos / sizeof campos[0])

static void grava(void)
{
    FILE *f = fopen(MEMORIA, "w");
    if (!f)
        return;
    for (size_t i = 0; i < NCAMPOS; i++)
        fprintf(f, "%s=%s\n", campos[i].chave, campos[i].valor);
    fprintf(f, "ultimoCFe=%ld\n", numero);
    fclose(f);
}

static void carrega(void)
{
    strcpy(codigo, "12345678"); strcpy(serie, "900004019"); strcpy(cUF, "35");
    strcpy(xNome, "CONTRIBUINTE DO SAT"); strcpy(xFant, "LOJA"); strcpy(xLgr, "RUA DO COMERCIO");
    strcpy(nro, "100"); strcpy(xBairro, "CENTRO"); strcpy(xMun, "SAO PAULO"); strcpy(CEP, "01001000");
    ultima[0] = ultimoCFe[0] = 0;
    strcpy(ultimaEmissao, "00000000000000");
    numero = 0;
    FILE *f = fopen(MEMORIA, "r");
    if (!f) {
        grava();
        return;
    }
    char linha[512];
    while (fgets(linha, sizeof linha, f)) {
        linha[strcspn(linha, "\r\n")] = 0;
        char *igual = strchr(linha, '=');
        if (!igual)
            continue;
        *igual++ = 0;
        if (!strcmp(linha, "ultimoCFe"))
            numero = atol(igual);
        for (size_t i = 0; i < NCAMPOS; i++)
            if (!strcmp(linha, campos[i].chave))
                snprintf(campos[i].valor, campos[i].tamanho, "%s", igual);
    }
    fclose(f);
}

static const char *responde(int sessao, const char *formato, ...)
{
    va_list ap, ap2;
    va_start(ap, formato);
    va_copy(ap2, ap);
    char inicio[32];
    int n = snprintf(inicio, sizeof inicio, "%d|", sessao);
    int m = vsnprintf(NULL, 0, formato, ap);
    free(resposta);
    resposta = malloc(n + m + 1);
    strcpy(resposta, inicio);
    vsnprintf(resposta + n, m + 1, formato, ap2);
    va_end(ap);
    va_end(ap2);
    sessaoResposta = sessao;
    return resposta;
}

/* Decimal text as an integer scaled by 10^casas ("12.5" with 2 gives 1250). */
static long long decimal(const char *texto, int casas)
{
    long long v = 0;
    int sinal = 1, frac = -1;
    if (!texto)
        return 0;
    if (*texto == '-') {
        sinal = -1;
        texto++;
    }
    for (; *texto; texto++) {
        if (*texto == '.' || *texto == ',')
            frac = 0;
        else if (*texto >= '0' && *texto <= '9' && frac < casas) {
            v = v * 10 + (*texto - '0');
            if (frac >= 0)
                frac++;
        }
    }
    for (frac = frac < 0 ? 0 : frac; frac < casas; frac++)
        v *= 10;
    return sinal * v;
}

/* a * b / escala, rounded half up */
static long long arredonda(long long a, long long b, long long escala)
{
    return (a * b + escala / 2) / escala;
}

static char *reais(long long centavos, char *buf)
{
    sprintf(buf, "%s%lld.%02lld", centavos < 0 ? "-" : "", llabs(centavos) / 100, llabs(centavos) % 100);
    return buf;
}

static xmlNodePtr filho(xmlNodePtr no, const char *nome)
{
    for (xmlNodePtr c = no ? no->children : NULL; c; c = c->next)
        if (c->type == XML_ELEMENT_NODE && !xmlStrcmp(c->name, BAD_CAST nome))
            return c;
    return NULL;
}

/* The text of the child element nome, or NULL; valid until the next call. */
static const char *texto(xmlNodePtr no, const char *nome)
{
    static xmlChar *t;
    xmlNodePtr c = filho(no, nome);
    xmlFree(t);
    t = c ? xmlNodeGetContent(c) : NULL;
    return (const char *)t;
}

static long long valor(xmlNodePtr no, const char *nome, int casas)
{
    return decimal(texto(no, nome), casas);
}

/* Adds <nome>conteudo</nome> after depois, or as the first child of pai when depois is NULL. */
static xmlNodePtr insere(xmlNodePtr pai, xmlNodePtr depois, const char *nome, const char *conteudo)
{
    xmlNodePtr n = xmlNewDocNode(pai->doc, NULL, BAD_CAST nome, NULL);
    xmlNodeAddContent(n, BAD_CAST conteudo);
    if (depois)
        return xmlAddNextSibling(depois, n);
    if (pai->children)
        return xmlAddPrevSibling(pai->children, n);
    return xmlAddChild(pai, n);
}

static unsigned long long digest(const char *texto)
{
    unsigned long long h = 1469598103934665603ULL;
    for (; *texto; texto++)
        h = (h ^ (unsigned char)*texto) * 1099511628211ULL;
    return h;
}

static char *base64(const unsigned char *dados, size_t n)
{
    static const char *tabela = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789+/";
    char *saida = malloc((n + 2) / 3 * 4 + 1), *p = saida;
    for (size_t i = 0; i < n; i += 3) {
        unsigned v = dados[i] << 16 | (i + 1 < n ? dados[i + 1] << 8 : 0) | (i + 2 < n ? dados[i + 2] : 0);
        *p++ = tabela[v >> 18 & 63];
        *p++ = tabela[v >> 12 & 63];
        *p++ = i + 1 < n ? tabela[v >> 6 & 63] : '=';
        *p++ = i + 2 < n ? tabela[v & 63] : '=';
    }
    *p = 0;
    return saida;
}

/*
 * Numbers the document as the device does: the next CF-e number, date and time, the access key
 * (cUF, AAMM, issuer CNPJ, model 59, serial, number, code, check digit), the taxpayer's data, and
 * the QR signature over key, date, total and buyer. Fills chave (45 chars with "CFe"), data and
 * assinatura.
 */
static void numera(xmlNodePtr infCFe, xmlNodePtr ide, xmlNodePtr emit, const char *cnpj, const char *vCFe,
                   const char *comprador, char *chave, char *data, char *assinatura)
{
    char nCFe[8], cNF[8], dEmi[16], hEmi[16], cDV[2], digitos[64];
    time_t agora = time(NULL);
    struct tm *t = localtime(&agora);
    strftime(dEmi, sizeof dEmi, "%Y%m%d", t);
    strftime(hEmi, sizeof hEmi, "%H%M%S", t);
    sprintf(data, "%s%s", dEmi, hEmi);
    numero = numero % 999999 + 1;
    sprintf(nCFe, "%06ld", numero);
    xmlChar *conteudo;
    int tamanho;
    xmlDocDumpMemory(infCFe->doc, &conteudo, &tamanho);
    sprintf(cNF, "%06llu", digest((char *)conteudo) % 1000000);
    xmlFree(conteudo);
    sprintf(digitos, "%.2s%.4s%.14s59%.9s%s%s", cUF, dEmi + 2, cnpj, serie, nCFe, cNF);
    /* check digit modulo 11, weights 2 to 9 from the right */
    int soma = 0, peso = 2;
    for (int i = (int)strlen(digitos) - 1; i >= 0; i--, peso = peso == 9 ? 2 : peso + 1)
        soma += (digitos[i] - '0') * peso;
    sprintf(cDV, "%d", soma % 11 < 2 ? 0 : 11 - soma % 11);
    sprintf(chave, "CFe%s%s", digitos, cDV);
    strcpy(ultimoCFe, chave);
    strcpy(ultimaEmissao, data);

    char qr[256];
    unsigned char bytes[8];
    snprintf(qr, sizeof qr, "%s|%s|%s|%s", chave + 3, data, vCFe, comprador);
    unsigned long long h = digest(qr);
    for (int i = 0; i < 8; i++)
        bytes[i] = h >> (56 - 8 * i);
    char *b64 = base64(bytes, 8);
    strcpy(assinatura, b64);
    free(b64);

    xmlSetProp(infCFe, BAD_CAST "Id", BAD_CAST chave);
    xmlSetProp(infCFe, BAD_CAST "versao", BAD_CAST "0.08");
    xmlNodePtr n = insere(ide, NULL, "cUF", cUF);
    n = insere(ide, n, "cNF", cNF);
    n = insere(ide, n, "mod", "59");
    n = insere(ide, n, "nserieSAT", serie);
    n = insere(ide, n, "nCFe", nCFe);
    n = insere(ide, n, "dEmi", dEmi);
    n = insere(ide, n, "hEmi", hEmi);
    n = insere(ide, n, "cDV", cDV);
    insere(ide, n, "tpAmb", "2");
    insere(ide, filho(ide, "signAC"), "assinaturaQRCODE", assinatura);

    xmlNodePtr cnpjEmit = filho(emit, "CNPJ");
    if (!cnpjEmit)
        cnpjEmit = insere(emit, NULL, "CNPJ", cnpj);
    n = insere(emit, cnpjEmit, "xNome", xNome);
    n = insere(emit, n, "xFant", xFant);
    xmlNodePtr ender = xmlNewDocNode(emit->doc, NULL, BAD_CAST "enderEmit", NULL);
    xmlAddNextSibling(n, ender);
    insere(ender, insere(ender, insere(ender, insere(ender, insere(ender, NULL, "xLgr", xLgr), "nro", nro),
                                       "xBairro", xBairro), "xMun", xMun), "CEP", CEP);
}

/* The document in base64, as the device returns it. */
static char *documento(xmlDocPtr doc)
{
    xmlChar *conteudo;
    int tamanho;
    xmlDocDumpMemoryEnc(doc, &conteudo, &tamanho, "UTF-8");
    char *b64 = base64(conteudo, tamanho);
    xmlFree(conteudo);
    return b64;
}

static xmlDocPtr le(const char *xml, const char *raiz, xmlNodePtr *infCFe)
{
    xmlDocPtr doc = xml ? xmlReadMemory(xml, strlen(xml), NULL, "UTF-8", XML_PARSE_NONET | XML_PARSE_NOBLANKS | XML_PARSE_NOERROR | XML_PARSE_NOWARNING) : NULL;
    xmlNodePtr r = doc ? xmlDocGetRootElement(doc) : NULL;
    *infCFe = r && !xmlStrcmp(r->name, BAD_CAST raiz) ? filho(r, "infCFe") : NULL;
    if (doc && (!*infCFe || !filho(*infCFe, "ide") || !filho(*infCFe, "emit"))) {
        xmlFreeDoc(doc);
        return NULL;
    }
    return doc;
}

const char *EnviarDadosVenda(int numeroSessao, const char *codigoAtivacao, const char *dadosVenda)
{
    carrega();
    if (!codigoAtivacao || strcmp(codigoAtivacao, codigo))
        return responde(numeroSessao, "06001|0000|Código de ativação inválido.||");
    xmlNodePtr infCFe, ide, emit, total, pgto;
    xmlDocPtr doc = le(dadosVenda, "CFe", &infCFe);
    if (!doc)
        return responde(numeroSessao, "06010|1999|Erro de validação do conteúdo.||");
    ide = filho(infCFe, "ide");
    emit = filho(infCFe, "emit");
    total = filho(infCFe, "total");
    pgto = filho(infCFe, "pgto");
    xmlChar *versao = xmlGetProp(infCFe, BAD_CAST "versaoDadosEnt");
    int versaoValida = versao && (!xmlStrcmp(versao, BAD_CAST "0.07") || !xmlStrcmp(versao, BAD_CAST "0.08"));
    xmlFree(versao);
    const char *erro = !versaoValida ? "1004" : !filho(infCFe, "det") || !total || !pgto ? "1999"
                     : !texto(emit, "CNPJ") || strlen(texto(emit, "CNPJ")) != 14 ? "1207" : NULL;
    if (erro) {
        xmlFreeDoc(doc);
        return responde(numeroSessao, "06010|%s|Erro de validação do conteúdo.||", erro);
    }

    /* items: vProd, vItem and the taxes of each, summed into ICMSTot */
    long long vProd = 0, vDesc = 0, vOutro = 0, vICMS = 0, vPIS = 0, vCOFINS = 0;
    char buf[32];
    for (xmlNodePtr det = infCFe->children; det; det = det->next) {
        if (det->type != XML_ELEMENT_NODE || xmlStrcmp(det->name, BAD_CAST "det"))
            continue;
        xmlNodePtr prod = filho(det, "prod"), imposto = filho(det, "imposto");
        long long item = arredonda(valor(prod, "qCom", 4), valor(prod, "vUnCom", 2), 10000);
        long long desconto = valor(prod, "vDesc", 2), outro = valor(prod, "vOutro", 2);
        long long liquido = item - desconto + outro;
        vProd += item;
        vDesc += desconto;
        vOutro += outro;
        insere(prod, filho(prod, "vUnCom"), "vProd", reais(item, buf));
        xmlNodePtr ultimo = filho(prod, "vOutro") ? filho(prod, "vOutro") : filho(prod, "indRegra");
        insere(prod, ultimo, "vItem", reais(liquido, buf));
        for (xmlNodePtr grupo = imposto ? imposto->children : NULL; grupo; grupo = grupo->next) {
            xmlNodePtr g = grupo->children;
            if (grupo->type != XML_ELEMENT_NODE || !g)
                continue;
            if (!xmlStrcmp(grupo->name, BAD_CAST "ICMS") && filho(g, "pICMS")) {
                long long v = arredonda(liquido, valor(g, "pICMS", 2), 10000);
                vICMS += v;
                insere(g, filho(g, "pICMS"), "vICMS", reais(v, buf));
            } else if (!xmlStrcmp(grupo->name, BAD_CAST "PIS") && filho(g, "pPIS")) {
                long long v = arredonda(valor(g, "vBC", 2), valor(g, "pPIS", 4), 10000);
                vPIS += v;
                insere(g, filho(g, "pPIS"), "vPIS", reais(v, buf));
            } else if (!xmlStrcmp(grupo->name, BAD_CAST "COFINS") && filho(g, "pCOFINS")) {
                long long v = arredonda(valor(g, "vBC", 2), valor(g, "pCOFINS", 4), 10000);
                vCOFINS += v;
                insere(g, filho(g, "pCOFINS"), "vCOFINS", reais(v, buf));
            }
        }
    }
    xmlNodePtr acrDesc = filho(total, "DescAcrEntr");
    long long vCFe = vProd - vDesc + vOutro - valor(acrDesc, "vDescSubtot", 2) + valor(acrDesc, "vAcresSubtot", 2);
    xmlNodePtr tot = xmlNewDocNode(doc, NULL, BAD_CAST "ICMSTot", NULL);
    if (total->children)
        xmlAddPrevSibling(total->children, tot);
    else
        xmlAddChild(total, tot);
    long long valores[] = {vICMS, vProd, vDesc, vPIS, vCOFINS, 0, 0, vOutro};
    const char *nomes[] = {"vICMS", "vProd", "vDesc", "vPIS", "vCOFINS", "vPISST", "vCOFINSST", "vOutro"};
    xmlNodePtr n = NULL;
    for (int i = 0; i < 8; i++)
        n = insere(tot, n, nomes[i], reais(valores[i], buf));
    char vCFeTexto[32];
    insere(total, tot, "vCFe", reais(vCFe, vCFeTexto));

    long long pago = 0;
    for (xmlNodePtr mp = pgto->children; mp; mp = mp->next)
        if (mp->type == XML_ELEMENT_NODE && !xmlStrcmp(mp->name, BAD_CAST "MP"))
            pago += valor(mp, "vMP", 2);
    if (pago < vCFe) {
        xmlFreeDoc(doc);
        return responde(numeroSessao, "06010|1408|Erro de validação do conteúdo.||");
    }
    xmlNewChild(pgto, NULL, BAD_CAST "vTroco", BAD_CAST reais(pago - vCFe, buf));

    xmlNodePtr dest = filho(infCFe, "dest");
    char comprador[32], cnpj[16], chave[64], data[16], assinatura[64];
    snprintf(comprador, sizeof comprador, "%s", texto(dest, "CPF") ? texto(dest, "CPF") : texto(dest, "CNPJ") ? texto(dest, "CNPJ") : "");
    snprintf(cnpj, sizeof cnpj, "%s", texto(emit, "CNPJ"));
    numera(infCFe, ide, emit, cnpj, vCFeTexto, comprador, chave, data, assinatura);
    snprintf(ultima, sizeof ultima, "%s|%s|%s|%s", chave, vCFeTexto, comprador, texto(emit, "IE") ? texto(emit, "IE") : "");
    grava();
    char *b64 = documento(doc);
    xmlFreeDoc(doc);
    responde(numeroSessao, "06000|0000|Emitido com sucesso + conteúdo notas.|||%s|%s|%s|%s|%s|%s", b64, data, chave, vCFeTexto, comprador, assinatura);
    free(b64);
    return resposta;
}

const char *CancelarUltimaVenda(int numeroSessao, const char *codigoAtivacao, const char *chave, const char *dadosCancelamento)
{
    carrega();
    if (!codigoAtivacao || strcmp(codigoAtivacao, codigo))
        return responde(numeroSessao, "07001|0000|Código de ativação inválido.||");
    xmlNodePtr infCFe;
    xmlDocPtr doc = le(dadosCancelamento, "CFeCanc", &infCFe);
    if (!doc)
        return responde(numeroSessao, "07007|1999|Erro de validação do conteúdo.||");
    /* the last sale: key|total|buyer|IE */
    char venda[256], *campo[4] = {venda, "", "", ""};
    strcpy(venda, ultima);
    for (int i = 1; i < 4 && campo[i - 1]; i++)
        if ((campo[i] = strchr(campo[i - 1], '|')))
            *campo[i]++ = 0;
        else
            campo[i] = "";
    xmlChar *chCanc = xmlGetProp(infCFe, BAD_CAST "chCanc");
    int valida = venda[0] && chave && !strcmp(chave, venda) && chCanc && !xmlStrcmp(chCanc, BAD_CAST venda);
    xmlFree(chCanc);
    if (!valida) {
        xmlFreeDoc(doc);
        return responde(numeroSessao, "07002|0000|Cupom inválido.||");
    }
    xmlNodePtr ide = filho(infCFe, "ide"), emit = filho(infCFe, "emit"), dest = filho(infCFe, "dest"), total = filho(infCFe, "total");
    char cnpj[16], novaChave[64], data[16], assinatura[64];
    snprintf(cnpj, sizeof cnpj, "%.14s", venda + 9);
    numera(infCFe, ide, emit, cnpj, campo[1], campo[2], novaChave, data, assinatura);
    insere(emit, filho(emit, "enderEmit"), "IE", campo[3]);
    if (dest && !dest->children && campo[2][0])
        insere(dest, NULL, strlen(campo[2]) == 11 ? "CPF" : "CNPJ", campo[2]);
    if (!total)
        total = xmlNewChild(infCFe, NULL, BAD_CAST "total", NULL);
    xmlNewChild(total, NULL, BAD_CAST "vCFe", BAD_CAST campo[1]);
    ultima[0] = 0;
    grava();
    char *b64 = documento(doc);
    xmlFreeDoc(doc);
    responde(numeroSessao, "07000|0000|Cupom cancelado com sucesso + conteúdo CF-e-SAT cancelado.|||%s|%s|%s|%s|%s|%s", b64, data, novaChave, campo[1], campo[2], assinatura);
    free(b64);
    return resposta;
}

const char *ConsultarSAT(int numeroSessao)
{
    carrega();
    return responde(numeroSessao, "08000|SAT em operação.||");
}

const char *ConsultarStatusOperacional(int numeroSessao, const char *codigoAtivacao)
{
    carrega();
    if (!codigoAtivacao || strcmp(codigoAtivacao, codigo))
        return responde(numeroSessao, "10001|Código de ativação inválido.||");
    char agora[16];
    time_t t = time(NULL);
    strftime(agora, sizeof agora, "%Y%m%d%H%M%S", localtime(&t));
    const char *zeros = "00000000000000000000000000000000000000000000";
    return responde(numeroSessao, "10000|Resposta com Sucesso.|||%s|DHCP|000.000.000.000|00:00:00:00:00:00|255.255.255.000|"
                    "000.000.000.000|000.000.000.000|000.000.000.000|CONECTADO|ALTO|4 GB|%ld KB|%s|01.00.00|00.08|%s|%s|%s|%s|%s|20240101|20291231|0",
                    serie, numero, agora, ultimoCFe, zeros, zeros, ultimaEmissao, agora);
}

const char *ConsultarNumeroSessao(int numeroSessao, const char *codigoAtivacao, int cNumeroSessao)
{
    carrega();
    if (!codigoAtivacao || strcmp(codigoAtivacao, codigo))
        return responde(numeroSessao, "11001|Código de ativação inválido.||");
    if (!resposta || sessaoResposta != cNumeroSessao)
        return responde(numeroSessao, "11003|Sessão não existe.||");
    return resposta;
}
