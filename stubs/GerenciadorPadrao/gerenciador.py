# Stand-in for the TEF manager program of the Gerenciador Padrão exchange (the card payment host
# that answers INTPOS.001 files); NOT the real one, and no card host is rebuilt: it watches
# DIR/REQ/INTPOS.001 and answers each request as CTRL/INTPOS.cs reads it, first the status file
# DIR/RESP/INTPOS.sts (header and sequence), then for a sale (CRT, CARTDIGI) or an administrative
# request (ADM) the response DIR/RESP/INTPOS.001: approved (009-000 = 0) with NSU, authorisation,
# finalisation and the slip lines (713 customer, 715 store), or refused for the amounts given in
# cents on the command line. Confirmations (CNF) and undos (NCN) of approved sales are written
# to the journal DIR/gerenciador.log, where the next NSU is looked up too.
# usage: gerenciador.py DIR [CENTAVOS_RECUSADOS...]     e.g. gerenciador.py /tmp/tefgp 1313
import os
import re
import sys
import time

pasta = sys.argv[1]
recusados = set(int(v) for v in sys.argv[2:])
requisicao = os.path.join(pasta, "REQ", "INTPOS.001")
diario = os.path.join(pasta, "gerenciador.log")
os.makedirs(os.path.join(pasta, "REQ"), exist_ok=True)
os.makedirs(os.path.join(pasta, "RESP"), exist_ok=True)
pendentes = {}  # finalização -> (nsu, valor) of approved sales not yet confirmed or undone


def ultimo_nsu():
    if not os.path.exists(diario):
        return 0
    with open(diario) as f:
        return max([int(n) for n in re.findall(r"nsu=(\d+)", f.read())] or [0])


def escreve(nome, campos):
    # written under another name and renamed, so the till never reads half a file
    tmp = os.path.join(pasta, "RESP", "INTPOS.tmp")
    with open(tmp, "w", encoding="latin-1") as f:
        for chave, valor in campos:
            f.write("%s = %s\n" % (chave, valor))
    os.replace(tmp, os.path.join(pasta, "RESP", nome))


def registra(acao, nsu, valor, finalizacao):
    with open(diario, "a") as f:
        f.write("%s nsu=%s valor=%s finalizacao=%s\n" % (acao, nsu, valor, finalizacao))


def reais(centavos):
    return "%d,%02d" % (centavos // 100, centavos % 100)


def via(titulo, linhas):
    return [titulo] + linhas


def responde(pedido):
    tipo, seq = pedido.get("000-000", ""), pedido.get("001-000", "0")
    escreve("INTPOS.sts", [("000-000", tipo), ("001-000", seq), ("999-999", "0")])
    if tipo in ("CNF", "NCN"):
        finalizacao = pedido.get("027-000", "")
        nsu, valor = pendentes.pop(finalizacao, (pedido.get("012-000", ""), ""))
        registra("CONFIRMADA" if tipo == "CNF" else "DESFEITA", nsu, valor, finalizacao)
        return
    if tipo not in ("CRT", "CARTDIGI", "ADM"):
        return
    agora = time.localtime()
    campos = [("000-000", tipo), ("001-000", seq)]
    if tipo == "ADM":
        linhas = ["TESTE DE COMUNICACAO", "TERMINAL OK", time.strftime("%d/%m/%Y %H:%M:%S", agora)]
        campos += [("009-000", "0"), ("022-000", time.strftime("%d%m%Y", agora)), ("023-000", time.strftime("%H%M%S", agora)),
                   ("030-000", "OPERACAO ADMINISTRATIVA OK"), ("028-000", str(len(linhas)))]
        campos += [("713-%03d" % (i + 1), '"%s"' % l) for i, l in enumerate(linhas)]
        escreve("INTPOS.001", campos + [("999-999", "0")])
        return
    valor = int(pedido.get("003-000", "0") or 0)
    funcao = pedido.get("011-000", "")
    campos += [("003-000", str(valor)), ("011-000", funcao)]
    if valor <= 0 or valor in recusados:
        registra("NEGADA", "", valor, "")
        escreve("INTPOS.001", campos + [("009-000", "5"), ("030-000", "TRANSACAO NEGADA"), ("999-999", "0")])
        return
    nsu = "%06d" % (ultimo_nsu() + len(pendentes) + 1)
    autorizacao = "%06d" % ((int(nsu) * 7919 + valor) % 1000000)
    finalizacao = seq + nsu
    modalidade = "CARTEIRA DIGITAL" if tipo == "CARTDIGI" else ("DEBITO" if funcao == "2" else "CREDITO")
    data = time.strftime("%d/%m/%Y %H:%M:%S", agora)
    corpo = [modalidade + " A VISTA", "VALOR: R$ " + reais(valor), "NSU: %s  AUTORIZACAO: %s" % (nsu, autorizacao), data]
    cliente = via("COMPROVANTE TEF - VIA CLIENTE", corpo)
    loja = via("COMPROVANTE TEF - VIA ESTABELECIMENTO", corpo + ["", "ASSINATURA DO CLIENTE", "____________________________"])
    campos += [("009-000", "0"), ("010-000", "GERENCIADOR"), ("012-000", nsu), ("013-000", autorizacao),
               ("022-000", time.strftime("%d%m%Y", agora)), ("023-000", time.strftime("%H%M%S", agora)),
               ("027-000", finalizacao), ("028-000", str(len(cliente))), ("030-000", "TRANSACAO APROVADA"),
               ("040-000", modalidade)]
    campos += [("713-%03d" % (i + 1), '"%s"' % l) for i, l in enumerate(cliente)]
    campos += [("715-%03d" % (i + 1), '"%s"' % l) for i, l in enumerate(loja)]
    pendentes[finalizacao] = (nsu, valor)
    escreve("INTPOS.001", campos + [("999-999", "0")])


while True:
    if os.path.exists(requisicao):
        with open(requisicao, encoding="latin-1") as f:
            pedido = dict(l.rstrip("\r\n").split(" = ", 1) for l in f if " = " in l)
        os.remove(requisicao)
        responde(pedido)
    time.sleep(0.2)
