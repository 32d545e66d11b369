/*
 * Turns a completed card transaction into a serializable payment record for a store order, and
 * turns terminal network codes into acquirer names. getJSON copies fields from the store and the
 * transaction, multiplies the amount by 100, and parses the timestamp in the fixed yyyyMMddHHmmss
 * pattern before converting it to UTC. It calls getAdquirenciaNome to fill the acquirer name. That
 * lookup is a fixed string switch, so the two methods share no state and need no call order. An
 * unknown network code does not stop the record from being built; the acquirer name is then just
 * empty.
 */
using System;

namespace BLL
{
    /// <summary>
    /// The class has no fields, so each result depends only on the arguments passed in. getJSON
    /// sends the amount multiplied by 100, so 12.50 goes out as 1250. It reads Datahora as server
    /// local time: the parsed value has no kind, so ToUniversalTime applies the server's offset. On
    /// a server at UTC−3, a 14:00 stamp becomes 17:00 UTC. A null Datahora, one that does not fit
    /// the pattern, or one that names an impossible time makes ParseExact throw, so getJSON returns
    /// nothing in those cases.
    /// </summary>
    public static class SitefHelper
    {
        /// <summary>
        /// Builds the anonymous object that records one card payment for a store order; the caller
        /// serializes it, so property names are the wire field names and must not be renamed.
        /// </summary>
        public static object getJSON(Loja loja, sitef transaction)
        {
            // Every field is read straight from the transaction except the acquirer name, the
            // scaled amount and the parsed timestamp; realizada is always true here.
            return new
            {
                idLoja = loja.id,
                idPedidoApp = transaction.AppPedidoId,
                nomeAdquirente = getAdquirenciaNome(transaction.Codigo_rede),
                codigoEstabelecimento = transaction.Codigo_estabelecimento,
                nsu = transaction.Nsu_sitef,
                nsuHost = transaction.Nsu_host,
                valor = transaction.Valor * 100,
                formaPagamento = transaction.Texto_modalidade,
                bandeiraCartao = transaction.Nome_instituicao,
                codigoAutorizacao = transaction.Codigo_autorizacao,
                finalizaSitef = transaction.Finaliza_sitef_interativo,
                dataHora = DateTime.ParseExact(transaction.Datahora, "yyyyMMddHHmmss", System.Globalization.CultureInfo.InvariantCulture).ToUniversalTime(),
                realizada = true
            };
        }
        /// <summary>
        /// Maps a terminal network code to an acquirer name. The match is exact and case-sensitive:
        /// codes are compared as strings, so "1" does not match "01" and "a0" does not match "A0".
        /// Null or any unlisted code returns an empty string.
        /// </summary>
        public static string getAdquirenciaNome(string codigo_rede)
        {
            // Codes up to 99 are two decimal digits with a leading zero. From 100 on, each name
            // has two accepted spellings: the three-digit decimal code and a two-character code
            // made of a letter followed by a digit or letter.
            switch (codigo_rede)
            { 
                // Two-digit codes from 01 to 99 each map to a single name; none of these has an
                // alternate spelling.
                case "01":
                    // 00 is not listed, so the two-digit range starts at 01 and a code of 00
                    // yields an empty name like any other unknown value.
                    return "TECBAN";
                case "02":
                    // Many names carry accented capitals such as Ú, Ã, Ç and É, and they are
                    // returned exactly as written. Anything that stores, compares or serializes
                    // them must keep the full Unicode text, not an ASCII form.
                    return "ITAÚ";
                case "03":
                    return "BRADESCO";
                case "04":
                    // Only code 04 returns the bare string VISA. Other VISA entries carry
                    // suffixes: 96 VISA ARGENTINA, 203/CV VISA AMÉRICA LATINA, 210/D2 VISA ARG and
                    // 239/DV VISA PASS FIRST. Each of these is a distinct result.
                    return "VISA";
                case "05":
                    return "CREDCARD";
                case "06":
                    return "AMEX";
                case "07":
                    return "SOLLO";
                case "08":
                    return "DINNERS";
                case "09":
                    // Several names begin with SERASA: 09, 11, 120/AK and 198/CQ. Code that reads
                    // a name back must compare the whole string, because a prefix or contains test
                    // would merge these different codes.
                    return "SERASA";
                case "10":
                    return "PÃO DE AÇÚCAR";
                case "11":
                    return "SERASA DETALHADO";
                case "12":
                    return "TELEDATA";
                case "13":
                    return "ASS.COM.SP";
                case "14":
                    return "ACSP DETALHADO";
                case "15":
                    return "FACILITA";
                case "16":
                    return "CDL";
                case "17":
                    return "TICKET";
                case "18":
                    return "BOM PREÇO";
                case "19":
                    return "EDMCARD";
                case "20":
                    return "BRETÃS";
                case "21":
                    return "BANRISUL";
                case "22":
                    return "ACC_CARD";
                case "23":
                    return "CANDIA";
                case "24":
                    // ACPR here and ACPR DETALHADO at 100/A0 are separate entries with separate
                    // codes. The same holds for SERASA at 09 and SERASA DETALHADO at 11.
                    return "ACPR";
                case "25":
                    return "CSS";
                case "26":
                    return "BEM";
                case "27":
                    return "EDIGUAY";
                case "28":
                    return "CARREFOUR";
                case "29":
                    return "SOFTWAY";
                case "30":
                    // MULTI-CHEQUE has a hyphen, but its later variant at 85 is spelled
                    // MULTICHEQUE 2 without one. The two names therefore differ by more than the
                    // suffix.
                    return "MULTI-CHEQUE";
                case "31":
                    return "TICKET COMBUSTÍVEL";
                case "32":
                    return "YAMADA";
                // Code 33 returns a reserved placeholder name rather than an acquirer, so callers
                // get a non-empty string for it.
                case "33":
                    return "RESERVADO";
                case "34":
                    return "CIRO";
                case "35":
                    return "BESC";
                case "36":
                    return "CCS";
                case "37":
                    return "CHEQUE CASH";
                case "38":
                    return "CENTRAL CARD";
                case "39":
                    return "VALE REFEIÇÃO";
                case "40":
                    return "OUTRO SERVIÇO";
                case "41":
                    return "BANCO SANTOS";
                case "42":
                    return "EPAYGIFT";
                case "43":
                    return "PARATI";
                case "44":
                    return "TOKORO";
                case "45":
                    return "CHEQUE CARDÁPIO";
                case "46":
                    return "SERVCEL";
                case "47":
                    return "SOROCRED";
                case "48":
                    return "VITAL";
                case "49":
                    // MARISA 2 at 86 and CARTÃO PRESENTE MARISA at 127/AR are different strings.
                    // Only the exact text MARISA is shared, and only with 177/C5.
                    return "MARISA";
                case "50":
                    return "FORMOSA";
                case "51":
                    return "HIPERCARD";
                case "52":
                    return "SAFE";
                case "53":
                    return "UNNISA";
                case "54":
                    return "POLICARD";
                case "55":
                    return "CETELEM";
                case "56":
                    // LEADER 2 at 91 is its own entry. The suffixed variants in this table (LEADER
                    // 2, MULTICHEQUE 2, MARISA 2, CHECK EXPRESS 2) each have a code separate from
                    // the unsuffixed name.
                    return "LEADER";
                case "57":
                    return "REDECARD VENEZUELA";
                case "58":
                    return "CSU";
                case "59":
                    return "TELENET";
                case "60":
                    return "CHEQUE PRÉ";
                case "61":
                    return "BRASIL CARD";
                case "62":
                    return "EPHARMA";
                case "63":
                    return "TOTAL/ ZOGBI";
                case "64":
                    return "AMEX VENEZUELA";
                case "65":
                    return "LOSANGO";
                case "66":
                    return "PERALTA";
                case "67":
                    return "SERVIDOR PAGAMENTO";
                case "68":
                    return "BANESE";
                case "69":
                    return "RESOMAQ";
                case "70":
                    return "SYSDATA";
                case "71":
                    return "CDL-POA";
                case "72":
                    return "BIG CARD";
                case "73":
                    return "DATA TRANSFER";
                case "74":
                    return "VIA VAREJO";
                case "75":
                    // CHECK EXPRESS 2 is at 107/A7, so a terminal reporting either code gets a
                    // different string.
                    return "CHECK EXPRESS";
                case "76":
                    return "SHELLPCF";
                case "77":
                    return "VALECARD";
                case "78":
                    return "PORTALCARD";
                case "79":
                    return "BANPARA";
                case "80":
                    return "SHELL ONLINE";
                case "81":
                    return "SUPERCARD";
                case "82":
                    // GETNET has two relatives with their own codes: GETNET PBM at 108/A8 and
                    // GETNETLAC at 181/C9. GETNETLAC is written without a space.
                    return "GETNET";
                case "83":
                    return "PREVSAUDE";
                case "84":
                    return "BANCO POTTENCIAL";
                case "85":
                    return "MULTICHEQUE 2";
                case "86":
                    return "MARISA 2";
                case "87":
                    return "MAXICRED";
                case "88":
                    return "C & C";
                case "89":
                    return "EXPANSIVA";
                case "90":
                    return "SAS NT";
                case "91":
                    return "LEADER 2";
                case "92":
                    return "SOMAR";
                case "93":
                    return "AURA";
                case "94":
                    return "CABAL";
                case "95":
                    return "CREDSYSTEM";
                case "96":
                    // Argentine entries use two spellings under different codes. 96, 97 and 98
                    // spell ARGENTINA in full, while 210/D2, 211/D3 and 212/D4 use ARG. A filter
                    // written for one spelling misses the other.
                    return "VISA ARGENTINA";
                case "97":
                    return "CABAL ARGENTINA";
                case "98":
                    return "AMEX ARGENTINA";
                case "99":
                    // 99 is the last two-digit code. Values such as 0, 00, 100 with a leading
                    // space, or 1000 match no case and return an empty string.
                    return "CARTÃO TRNCENTRE";
                // From here the decimal code and its paired letter code fall through to one
                // return. In each block of 36 the letter is fixed and the second character runs 0
                // to 9 then A to Z: 100 is A0, 109 is A9, 110 is AA, 135 is AZ, and 136 starts
                // again at B0.
                case "100":
                case "A0":
                    // A letter code converts to its decimal partner as 100 + 36 × (first letter −
                    // A) + the value of the second character. Digits 0–9 count as 0–9 and A–Z
                    // count as 10–35. For CP, C gives 2 and P gives 25, so 100 + 72 + 25 = 197,
                    // which is the code paired with CP.
                    return "ACPR DETALHADO";
                case "101":
                case "A1":
                    return "CARDCO";
                case "102":
                case "A2":
                    return "CHECK CHECK";
                case "103":
                case "A3":
                    return "DACASA";
                case "104":
                case "A4":
                    return "BRADESCO PRIVATE LABEL";
                case "105":
                case "A5":
                    return "PLATINUM";
                case "106":
                case "A6":
                    return "GWCEL";
                case "107":
                case "A7":
                    return "CHECK EXPRESS 2";
                case "108":
                case "A8":
                    return "GETNET PBM";
                case "109":
                case "A9":
                    return "USECRED";
                case "110":
                case "AA":
                    // AA is the first pair whose second character is a letter. A counts as 10, so
                    // 100 + 0 + 10 = 110, as listed.
                    return "VOUCHER";
                case "111":
                case "AB":
                    return "TREDENEXX";
                case "112":
                case "AC":
                    return "CARTÃO PRÉ-PAGO E BÔNUS";
                case "113":
                case "AD":
                    return "CREDISHOP";
                case "114":
                case "AE":
                    return "BANCO SIMPLES";
                case "115":
                case "AF":
                    return "IBI";
                case "116":
                case "AG":
                    return "WORKCARD";
                case "117":
                case "AH":
                    return "TELECHEQUE";
                case "118":
                case "AI":
                    return "OBOÉ";
                case "119":
                case "AJ":
                    return "PROTEGE";
                case "120":
                case "AK":
                    return "SERASA CARTÕES";
                case "121":
                case "AL":
                    return "HOTCARD";
                case "122":
                case "AM":
                    return "BANCO PANAMERICANO";
                case "123":
                case "AN":
                    return "BANCO MERCANTIL (VENEZUELA)";
                case "124":
                case "AO":
                    return "SIGACRED";
                case "125":
                case "AP":
                    return "CIELO";
                case "126":
                case "AQ":
                    return "BILHETE ÚNICO (SPTRANS)";
                case "127":
                case "AR":
                    return "CARTÃO PRESENTE MARISA";
                case "128":
                case "AS":
                    return "COOPLIFE";
                case "129":
                case "AT":
                    return "BOD";
                case "130":
                case "AU":
                    return "GCARD";
                case "131":
                case "AV":
                    return "TCREDIT";
                case "132":
                case "AW":
                    return "SISCRED";
                case "133":
                case "AX":
                    return "FOXWINCARD";
                case "134":
                case "AY":
                    return "CONVCARD";
                case "135":
                case "AZ":
                    return "EQUIFAX";
                case "136":
                case "B0":
                    // Each block start is 36 above the last: B0 is 136, C0 is 172, D0 is 208, E0
                    // is 244 and F0 is 280.
                    return "EXPANDCARDS";
                case "137":
                case "B1":
                    // ULTRAGAZ_REVENDA at 312/FW is a separate name with an underscore. It is not
                    // a variant returned for this code.
                    return "ULTRAGAZ";
                case "138":
                case "B2":
                    return "QUALICARD";
                case "139":
                case "B3":
                    return "HSBC UK";
                case "140":
                case "B4":
                    return "WAAPA";
                case "141":
                case "B5":
                    return "SQCF";
                case "142":
                case "B6":
                    return "INTELLISYS";
                case "143":
                case "B7":
                    return "BOD DÉBITO";
                case "144":
                case "B8":
                    return "ACCREDITO (ACSP)";
                case "145":
                case "B9":
                    return "COMPRECARD";
                case "146":
                case "BA":
                    return "ORGCARD";
                case "147":
                case "BB":
                    return "MINASCRED";
                case "148":
                case "BC":
                    return "FARM.POPULAR";
                case "149":
                case "BD":
                    return "FIDELIDADE MAIS";
                case "150":
                case "BE":
                    return "ITAÚ SHOPLINE";
                case "151":
                case "BF":
                    return "CDL-RIO";
                case "152":
                case "BG":
                    return "VBV";
                case "153":
                case "BH":
                    return "PAGGO";
                case "154":
                case "BI":
                    return "SMARTNET";
                case "155":
                case "BJ":
                    return "INTERFARMACIA";
                case "156":
                case "BK":
                    return "VALECON";
                case "157":
                case "BL":
                    return "CARTAO EVANGELICO";
                case "158":
                case "BM":
                    return "VEGASCARD";
                case "159":
                case "BN":
                    return "SCCARD";
                case "160":
                case "BO":
                    return "ORBITALL";
                case "161":
                case "BP":
                    return "ICARDS";
                case "162":
                case "BQ":
                    return "FACILCARD";
                case "163":
                case "BR":
                    return "FIDELIZE";
                case "164":
                case "BS":
                    return "FINAMAX";
                case "165":
                case "BT":
                    return "BANCO GE";
                case "166":
                case "BU":
                    return "UNIK";
                case "167":
                case "BV":
                    return "TIVIT";
                case "168":
                case "BW":
                    return "VALIDATA";
                case "169":
                case "BX":
                    return "BANESCARD";
                case "170":
                // The same name is returned for 28 and for 170/BY, so the name alone does not tell
                // which code the terminal sent.
                case "BY":
                    // BY works out to 100 + 36 × 1 + 34 = 170, because Y counts as 34. The pair
                    // therefore follows the same arithmetic even though its name repeats code 28.
                    return "CARREFOUR";
                case "171":
                case "BZ":
                    return "VALESHOP";
                case "172":
                case "C0":
                    // C0 opens the third block at 100 + 36 × 2 = 172, and the block ends at CZ,
                    // 207.
                    return "SOMARCARD";
                case "173":
                case "C1":
                    return "OMNION";
                case "174":
                case "C2":
                    return "CONDOR";
                case "175":
                case "C3":
                    return "BORBACARD";
                case "176":
                case "C4":
                    return "BPAG";
                case "177":
                // The same name is returned for 49 and for 177/C5; the two codes cannot be told
                // apart from the result.
                case "C5":
                    // C5 gives 100 + 36 × 2 + 5 = 177, matching its decimal partner.
                    return "MARISA";
                case "178":
                case "C6":
                    return "STARFICHE";
                case "179":
                case "C7":
                    return "ACE SEGUROS";
                case "180":
                case "C8":
                    return "HOPI HARI";
                case "181":
                case "C9":
                    return "GETNETLAC";
                case "182":
                case "CA":
                    return "UPSIGHT";
                case "183":
                case "CB":
                    return "MAR";
                case "184":
                case "CC":
                    return "FUNCIONAL PBM";
                case "185":
                case "CD":
                    return "PHARMA SYSTEM";
                case "186":
                case "CE":
                    return "NEUS";
                case "187":
                case "CF":
                    return "SICREDI";
                case "188":
                case "CG":
                    return "E-PAY";
                case "189":
                case "CH":
                    return "NSERVICES";
                case "190":
                case "CI":
                    return "CSF";
                case "191":
                case "CJ":
                    return "GRID";
                case "192":
                case "CK":
                    return "A VISTA";
                case "193":
                case "CL":
                    return "ALGORIX";
                case "194":
                case "CM":
                    // AMEX appears under seven codes, each with its own string: 06 AMEX, 64 AMEX
                    // VENEZUELA, 98 AMEX ARGENTINA, 194/CM AMEX EMV, 202/CU AMEX AMÉRICA LATINA,
                    // 211/D3 AMEX ARG and 213/D5 AMEX MÉXICO.
                    return "AMEX EMV";
                case "195":
                case "CN":
                    return "COMPREMAX";
                case "196":
                case "CO":
                    return "LIBERCARD";
                case "197":
                case "CP":
                    return "SEICON";
                case "198":
                case "CQ":
                    return "SERASA AUTORIZADOR CRÉDITO";
                case "199":
                case "CR":
                    return "SMARTN";
                case "200":
                case "CS":
                    return "PLATCO";
                case "201":
                case "CT":
                    return "FORTCARD";
                case "202":
                case "CU":
                    return "AMEX AMÉRICA LATINA";
                case "203":
                case "CV":
                    return "VISA AMÉRICA LATINA";
                case "204":
                case "CW":
                    return "REDECARD AMÉRICA LATINA";
                case "205":
                case "CX":
                    return "GOLDENFARMA PBM";
                case "206":
                case "CY":
                    return "GLOBAL PAYMENTS";
                case "207":
                case "CZ":
                    return "ELAVON";
                case "208":
                case "D0":
                    // D0 opens the fourth block at 100 + 36 × 3 = 208, and the block ends at DZ,
                    // 243. CTF here is a different string from the names returned for 301 and FL.
                    return "CTF";
                case "209":
                case "D1":
                    return "BANESTIK";
                case "210":
                case "D2":
                    return "VISA ARG";
                case "211":
                case "D3":
                    return "AMEX ARG";
                case "212":
                case "D4":
                    return "POSNET ARG";
                case "213":
                case "D5":
                    return "AMEX MÉXICO";
                case "214":
                case "D6":
                    return "ELETROZEMA";
                case "215":
                case "D7":
                    return "BARIGUI";
                case "216":
                case "D8":
                    return "SIMEC";
                case "217":
                case "D9":
                    return "SGF";
                case "218":
                case "DA":
                    return "HUG";
                case "219":
                case "DB":
                    return "CARTÃO CONSIGNUM";
                case "220":
                case "DC":
                    return "DDTOTAL";
                case "221":
                case "DD":
                    return "CARTÃO QUALIDADE";
                case "222":
                case "DE":
                    return "REDECONV";
                case "223":
                case "DF":
                    return "NUTRICARD";
                case "224":
                case "DG":
                    return "DOTZ";
                case "225":
                case "DH":
                    return "PREMIAÇÕES RAIZEN";
                case "226":
                case "DI":
                    return "TROCO SOLIDÁRIO";
                case "227":
                case "DJ":
                    return "AMBEV SÓCIO TORCEDOR";
                case "228":
                case "DK":
                    return "SEMPRE";
                case "229":
                case "DL":
                    return "FIRST DATA";
                case "230":
                case "DM":
                    return "COCIPA";
                case "231":
                case "DN":
                    return "IBI MÉXICO";
                case "232":
                case "DO":
                    return "SIANET";
                case "233":
                case "DP":
                    return "SGCARDS";
                case "234":
                case "DQ":
                    return "CIAGROUP";
                case "235":
                case "DR":
                    return "FILLIP";
                case "236":
                case "DS":
                    return "CONDUCTOR";
                case "237":
                case "DT":
                    return "LTM RAIZEN";
                case "238":
                case "DU":
                    return "INCOMM";
                case "239":
                case "DV":
                    return "VISA PASS FIRST";
                case "240":
                case "DW":
                    return "CENCOSUD";
                case "241":
                case "DX":
                    return "HIPERLIFE";
                case "242":
                case "DY":
                    return "SITPOS";
                case "243":
                case "DZ":
                    return "AGT";
                case "244":
                case "E0":
                    // E0 opens the fifth block at 100 + 36 × 4 = 244, and the block runs to EZ at
                    // 279.
                    return "MIRA";
                case "245":
                case "E1":
                    return "AMBEV 2 SÓCIO TORCEDOR";
                case "246":
                case "E2":
                    return "JGV";
                case "247":
                case "E3":
                    return "CREDSAT";
                case "248":
                case "E4":
                    return "BRAZILIAN CARD";
                case "249":
                case "E5":
                    return "RIACHUELO";
                case "250":
                case "E6":
                    return "ITS RAIZEN";
                case "251":
                case "E7":
                    return "SIMCRED";
                // Unlike its neighbours, 252 and E8 are not paired: they return different names,
                // so the numeric and letter forms must stay as separate cases.
                case "252":
                    // E8 works out to 100 + 36 × 4 + 8 = 252. By the block arithmetic it is the
                    // letter form of 252, even though the two return different names.
                    return "BANCRED";
                case "E8":
                    return "BANCRED CARD";
                case "253":
                case "E9":
                    return "CONEKTA";
                case "254":
                case "EA":
                    return "SOFTCARD";
                case "255":
                case "EB":
                    return "ECOPAG";
                case "256":
                case "EC":
                    return "C&A AUTOMAÇÃO IBI";
                case "257":
                case "ED":
                    return "C&A PARCERIAS BRADESCARD";
                case "258":
                case "EE":
                    return "OGLOBA";
                case "259":
                case "EF":
                    return "BANESE VOUCHER";
                case "260":
                case "EG":
                    return "RAPP";
                case "261":
                case "EH":
                    return "MONITORA POS";
                case "262":
                case "EI":
                    return "SOLLUS";
                case "263":
                case "EJ":
                    return "FITCARD";
                case "264":
                case "EK":
                    return "ADIANTI";
                case "265":
                case "EL":
                    return "STONE";
                case "266":
                case "EM":
                    return "DMCARD";
                case "267":
                case "EN":
                    return "ICATU 2";
                case "268":
                case "EO":
                    return "FARMASEG";
                case "269":
                case "EP":
                    return "BIZ";
                case "270":
                case "EQ":
                    return "SEMPARAR RAIZEN";
                case "271":
                case "ER":
                    return "CARDSE";
                case "272":
                case "ES":
                    return "PBM GLOBAL";
                case "273":
                case "ET":
                    return "PAYSMART";
                case "274":
                case "EU":
                    return "MAXXICARD";
                case "275":
                case "EV":
                    return "ONEBOX";
                case "276":
                case "EW":
                    return "CARTO";
                case "277":
                case "EX":
                    return "WAY UP";
                case "278":
                case "EY":
                    return "CANAL_SE";
                case "279":
                case "EZ":
                    return "SODEXO";
                case "280":
                case "F0":
                    // F0 opens the last block at 100 + 36 × 5 = 280. Many names from here on use
                    // underscores instead of spaces.
                    return "KREDILIG";
                case "281":
                case "F1":
                    return "SIT_TEMPLATE";
                case "282":
                case "F2":
                    return "GETCARD";
                case "283":
                case "F3":
                    return "CONDUCTORDUP";
                case "284":
                case "F4":
                    return "FTC";
                case "285":
                case "F5":
                    // CSF_BUREAU is distinct from CSF at 190/CI. The underscore spellings here,
                    // such as CANAL_SE, ELAVON_MEXICO, PLANTAO_CARD and HS_HERVAL, are returned
                    // exactly as written.
                    return "CSF_BUREAU";
                case "286":
                case "F6":
                    return "FIDELBRD";
                case "287":
                case "F7":
                    return "ECARDES";
                case "288":
                case "F8":
                    return "ACQUIRER_PROVIDER";
                case "289":
                case "F9":
                    return "MAXISCARD";
                case "290":
                case "FA":
                    return "ELAVON_MEXICO";
                case "291":
                case "FB":
                    return "APTARE";
                case "292":
                case "FC":
                    return "TAPAGO";
                case "293":
                case "FD":
                    return "PAYNET";
                case "294":
                case "FE":
                    return "PLANTAO_CARD";
                case "295":
                case "FF":
                    // FF is the letter code for 295 (100 + 180 + 15), not the hexadecimal value
                    // 255. Pairs such as DC (220) and FF look like hex but follow the base 36
                    // counting within each block.
                    return "DISCOVER";
                case "296":
                case "FG":
                    return "SAFRA";
                case "297":
                case "FH":
                    return "RTICKET";
                case "298":
                case "FI":
                    return "PISMO";
                case "299":
                case "FJ":
                    return "ZICARD";
                case "300":
                case "FK":
                    return "HS_HERVAL";
                // As with 252, 301 and FL return two slightly different spellings, so the pair is
                // kept as separate cases.
                case "301":
                    // FL is 100 + 36 × 5 + 21 = 301, because L counts as 21. So FL is the letter
                    // partner of 301, even though the spelling differs.
                    return "CTF FROTA";
                case "FL":
                    return "CTF_FROTA";
                case "302":
                case "FM":
                    return "PAGSEGURO";
                case "303":
                case "FN":
                    return "SIPAG";
                case "304":
                case "FO":
                    return "ITSPAY";
                case "305":
                case "FP":
                    return "TENDENCIA";
                case "306":
                case "FQ":
                    return "VACINA";
                case "307":
                case "FR":
                    return "FORALL";
                case "308":
                case "FS":
                    return "STARKCARD";
                case "309":
                case "FT":
                    return "ADIQ";
                case "310":
                case "FU":
                    return "PICPAY";
                case "311":
                case "FV":
                    return "CONTROLE_HSM";
                case "312":
                case "FW":
                    return "ULTRAGAZ_REVENDA";
                case "313":
                case "FX":
                    return "VIA_CERTA";
                case "314":
                case "FY":
                    return "FIRST_DATA_LAC";
                case "315":
                case "FZ":
                    // FZ and 315 are the highest pair: 100 + 36 × 5 + 35 = 315. Codes past it,
                    // such as 316 or G0, are not listed and return an empty string.
                    return "SOFTBOX";
                // Anything not listed, including null and surrounding whitespace, falls through to
                // an empty string.
                default:
                    // Returning an empty string rather than null lets getJSON place the result
                    // directly in nomeAdquirente. The serialized record then carries an empty
                    // acquirer name for any unknown code.
                    return "";
            }
        }
    }
}
