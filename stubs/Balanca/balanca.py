# Scale stand-in: the far end of the serial line, answering each weight request the way the
# scale model of Perifericos/Balanca*.cs expects. socat joins it to a pseudo-terminal.
# usage: balanca.py MODELO PESO   (PESO in grams, e.g. 1250; or a status marker IIIII/NNNNN/SSSSS
# sent in place of the digits)
import os
import sys

STX, ETX, ACK, ENQ, SOH, BEL = 2, 3, 6, 5, 1, 7
modelo, peso = sys.argv[1], sys.argv[2]


def digitos(n):
    return (peso.zfill(n) if peso.isdigit() else peso[:n].ljust(n)).encode("latin-1")


def kg(inteiros):
    # grams as kilos with a comma: 1250 -> "1,250" (left-padded with zeros to inteiros digits)
    if not peso.isdigit():
        return peso
    g = int(peso)
    return "%0*d,%03d" % (inteiros, g // 1000, g % 1000)


def resposta():
    if modelo == "Toledo-PRT2":
        return bytes([STX]) + digitos(6) + bytes([ETX])
    if modelo in ("Toledo-PRT3", "Toledo-PRT5", "Toledo", "Toledo+Preço", "SA110", "SA110+Preço"):
        return bytes([STX]) + digitos(5) + bytes([ETX])
    if modelo == "Urano":
        return ("PESO L" + " " * 12 + kg(1).rjust(6) + " " * 32).encode("latin-1")
    if modelo == "Torrey":
        return bytes([STX]) + b"   " + kg(4).rjust(8).encode("latin-1") + b" kg" + bytes([ETX])
    if modelo == "UPX":
        return bytes([STX]) + (kg(2).replace(",", ".") if peso.isdigit() else peso).rjust(6).encode("latin-1")
    raise SystemExit("modelo desconhecido: " + modelo)


pedido = ord("P") if modelo == "Torrey" else ENQ
quadro = None  # a price frame being received (Toledo: STX..ETX, SA110: SOH..ETX, Urano: BEL..LF)
while True:
    dados = os.read(0, 256)
    if not dados:
        break
    for b in dados:
        if quadro is not None:
            quadro.append(b)
            if b in (ETX, 10):
                if modelo.startswith("Toledo"):
                    os.write(1, bytes([ACK]))
                quadro = None
        elif b == pedido:
            os.write(1, resposta())
        elif b in (STX, SOH, BEL):
            quadro = [b]
