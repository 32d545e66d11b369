/*
 * Sends a ticket number (comanda) to a turnstile by writing XML that the turnstile software reads.
 * xmlCatraca first normalizes the number using Configuracao settings: check digit, zero padding
 * and prefix. It then passes the number and a status, where "L" means release, to the one writer
 * chosen by Configuracao.catraca_modelo. xmlBlantech and xmlTecnibra load, edit and save a single
 * file at catraca_path_xml, while xmlAcesso treats that path as a directory and writes one new
 * file per comanda. Any failure, including an unknown model, comes out as one exception that names
 * the path.
 */
using BLL;
using CustomControls;
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace Perifericos
{
    public class Catraca
    {
        public static void xmlCatraca(string comanda, string status)
        {
            try
            {
                // An empty comanda returns silently, so nothing is written and no error is raised.
                if (comanda == string.Empty)
                    return;
                // The check digit is computed from the bare number before padding and prefix.
                // Convert.ToInt32 throws on non-numeric text, and that ends in the wrapping
                // exception below.
                if (Configuracao.comanda_digito_invisivel)
                    comanda += util.calculaDigitoComanda(Convert.ToInt32(comanda));
                // Padding counts the appended digit but not the prefix: with width 6, "42" plus
                // digit d becomes "00042d", and the prefix is then put in front.
                if (Configuracao.catraca_tamanho_codigo_barras > 0)
                    comanda = comanda.PadLeft(Configuracao.catraca_tamanho_codigo_barras, '0');
                comanda = Configuracao.comanda_prefixo + comanda;
                switch (Configuracao.catraca_modelo)
                {
                    case "Acesso":
                        xmlAcesso(comanda, status);
                        break;
                    case "Tecnibra":
                        xmlTecnibra(comanda, status);
                        break;
                    case "Blantech":
                        xmlBlantech(comanda, status);
                        break;
                    default:
                        // This exception is caught by the handler below and becomes the inner
                        // exception of the path message.
                        throw new Exception("Catraca modelo " + Configuracao.catraca_modelo + " não existe.\r\nVerifique os parametros!");
                }
            }
            catch (Exception ex)
            {
                // Every failure, including a bad model or a missing XML node, is rethrown with the
                // original as inner exception; any status other than "L" is reported as blocking.
                throw new Exception("Erro ao " + ((status == "L") ? "liberar" : "bloquear") + " catraca.\r\nVerifique se este computador tem acesso ao diretório/arquivo " + Configuracao.catraca_path_xml, ex);
            }
        }

        private static void xmlBlantech(string comanda, string status)
        {
            XmlDocument xDoc = new XmlDocument();
            // The file must already exist with a Comandas root; otherwise SelectSingleNode returns
            // null and the append fails.
            xDoc.Load(Configuracao.catraca_path_xml);
            if (status == "L")
            {
                XmlNode node = xDoc.SelectSingleNode("/Comandas");
                // Releasing appends a Comanda element even if one with the same text already
                // exists, so repeated releases leave duplicates.
                using (XmlWriter xw = node.CreateNavigator().AppendChild())
                {
                    xw.WriteStartElement("Comanda");
                    xw.WriteString(comanda);
                    xw.WriteEndElement();
                }
            }
            else
            {
                // Matching nodes are gathered first and removed afterwards, so the node list is
                // not changed while it is enumerated; every duplicate is removed.
                List<XmlNode> remover = new List<XmlNode>();
                foreach (XmlNode n in xDoc.SelectNodes("/Comandas/Comanda"))
                    if (n.InnerText == comanda)
                        remover.Add(n);
                foreach (XmlNode n in remover)
                    n.ParentNode.RemoveChild(n);
            }
            xDoc.Save(Configuracao.catraca_path_xml);
        }

        private static void xmlTecnibra(string comanda, string status)
        {
            // A second padding to 16 characters is applied on top of the configured one; a comanda
            // already 16 or more characters long is left as is.
            comanda = comanda.PadLeft(16, '0');
            XmlDocument xDoc = new XmlDocument();
            xDoc.Load(Configuracao.catraca_path_xml);
            // This is the reverse of xmlBlantech: releasing deletes the comanda's ROW entries, and
            // any other status adds one.
            if (status == "L")
            {
                List<XmlNode> remover = new List<XmlNode>();
                foreach (XmlNode n in xDoc.SelectNodes("/DATAPACKET/ROWDATA/ROW[@NumComanda]"))
                    if (((XmlElement)n).GetAttribute("NumComanda") == comanda)
                        remover.Add(n);
                foreach (XmlNode n in remover)
                    n.ParentNode.RemoveChild(n);
            }
            else
            {
                XmlNode node = xDoc.SelectSingleNode("/DATAPACKET/ROWDATA");
                using (XmlWriter xw = node.CreateNavigator().AppendChild())
                {
                    xw.WriteStartElement("ROW");
                    xw.WriteAttributeString("NumComanda", comanda);
                    xw.WriteEndElement();
                }
            }
            xDoc.Save(Configuracao.catraca_path_xml);
        }

        /// <summary>
        /// Writes to catraca_path_xml + "\\" + comanda + ".xml", so the path here is a directory;
        /// an existing file for the same comanda is overwritten, and status goes unchanged into
        /// EVENTO.
        /// </summary>
        private static void xmlAcesso(string comanda, string status)
        {
            // Gerar o arquivo diretamente do xml criado a mão pq estava sempre com problema ao usar o outro meio (XMLWritter)
            using (StreamWriter sw = new StreamWriter(Configuracao.catraca_path_xml + "\\" + comanda + ".xml"))
                sw.Write(@"<?xml version=""1.0"" standalone=""yes""?>
<DATAPACKET Version=""2.0"">
    <METADATA>
        <FIELDS>
            <FIELD attrname=""ID_COMANDA"" fieldtype=""string"" WIDTH=""20"" />
            <FIELD attrname=""EVENTO"" fieldtype=""string"" WIDTH=""1"" />
        </FIELDS>
        <PARAMS />
    </METADATA>
    <ROWDATA>
        <ROW RowState=""4"" ID_COMANDA=""" + comanda + @""" EVENTO=""" + status + @""" />
    </ROWDATA>
</DATAPACKET>");

        }
    }
}
