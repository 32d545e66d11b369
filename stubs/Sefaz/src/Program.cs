// Stand-in for the tax authority's NF-e/NFC-e web services (SEFAZ), which cannot be reached from
// here: this is not the real service. Plain HTTP on 127.0.0.1 (URL_SEFAZ of Weltalor.ini points
// the program's service addresses here, each keeping its path). It reads the SOAP 1.2 envelope,
// answers the message inside nfeDadosMsg by its root element and keeps what it authorised for as
// long as it runs. Start: mono Sefaz.exe [port, default 5082]
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml;
using System.Xml.Linq;

namespace Sefaz
{
    static class Program
    {
        static int Main(string[] args)
        {
            int porta = 5082;
            if (args.Length > 0 && !int.TryParse(args[0], out porta))
            {
                Console.Error.WriteLine("Uso: Sefaz.exe [porta]");
                return 2;
            }
            var listener = new HttpListener();
            // Plain HTTP with no TLS, so no client certificate is asked for or checked here; the
            // real SEFAZ services are reached over HTTPS, with the issuer's ICP-Brasil certificate
            // presented in the TLS handshake.
            listener.Prefixes.Add("http://127.0.0.1:" + porta + "/");
            listener.Start();
            Console.WriteLine("Sefaz (stand-in) ouvindo em http://127.0.0.1:{0}/", porta);
            var autoridade = new Autoridade();
            // Requests are served one at a time on this thread, and an exception in one is only
            // logged before the loop goes on; the real services answer many callers at once.
            while (true)
            {
                HttpListenerContext ctx = listener.GetContext();
                try
                {
                    Atende(ctx, autoridade);
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine(ex);
                }
            }
        }

        static void Atende(HttpListenerContext ctx, Autoridade autoridade)
        {
            string corpo;
            using (var sr = new StreamReader(ctx.Request.InputStream, Encoding.UTF8))
                corpo = sr.ReadToEnd();
            var doc = new XmlDocument { PreserveWhitespace = true };
            XmlElement msg = null, dados = null;
            try
            {
                doc.LoadXml(corpo);
                XmlElement body = doc.DocumentElement?.LocalName == "Envelope"
                    ? doc.DocumentElement.ChildNodes.OfType<XmlElement>().FirstOrDefault(e => e.LocalName == "Body") : null;
                msg = body?.ChildNodes.OfType<XmlElement>().FirstOrDefault();
                // the distribution service nests nfeDadosMsg one level deeper
                if (msg?.LocalName == "nfeDistDFeInteresse")
                    msg = msg.ChildNodes.OfType<XmlElement>().FirstOrDefault();
                dados = msg?.LocalName == "nfeDadosMsg" ? msg.ChildNodes.OfType<XmlElement>().FirstOrDefault() : null;
            }
            catch (XmlException ex)
            {
                Falha(ctx, "Mensagem SOAP mal formada: " + ex.Message);
                return;
            }
            if (dados == null || dados.NamespaceURI != Conferencia.NS)
            {
                Falha(ctx, "Envelope SOAP 1.2 sem nfeDadosMsg com a mensagem no namespace " + Conferencia.NS);
                return;
            }
            Console.WriteLine("{0} {1}: {2}", ctx.Request.HttpMethod, ctx.Request.Url.AbsolutePath, dados.LocalName);
            XElement ret;
            // The handler is chosen by the message's root element, whatever path the request
            // named, so any message reaches its handler through any URL; the real SEFAZ has a
            // separate address for each service.
            switch (dados.LocalName)
            {
                case "enviNFe": ret = autoridade.Autorizacao(dados); break;
                case "consReciNFe": ret = autoridade.RetAutorizacao(dados); break;
                case "consStatServ": ret = autoridade.Status(dados); break;
                case "envEvento": ret = autoridade.Evento(dados); break;
                case "inutNFe": ret = autoridade.Inutilizacao(dados); break;
                case "consSitNFe": ret = autoridade.ConsultaProtocolo(dados); break;
                case "ConsCad": ret = autoridade.Cadastro(dados); break;
                default:
                    Falha(ctx, "Serviço não atendido: " + dados.LocalName);
                    return;
            }
            XNamespace soap = "http://www.w3.org/2003/05/soap-envelope";
            XNamespace wsdl = msg.NamespaceURI;
            var envelope = new XElement(soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", soap),
                new XElement(soap + "Body", new XElement(wsdl + "nfeResultMsg", ret)));
            Envia(ctx, 200, "<?xml version=\"1.0\" encoding=\"utf-8\"?>" + envelope.ToString(SaveOptions.DisableFormatting));
        }

        /// <summary>
        /// A SOAP fault with HTTP 500, for what is not a message of these services.
        /// </summary>
        static void Falha(HttpListenerContext ctx, string motivo)
        {
            Console.WriteLine("falha: " + motivo);
            XNamespace soap = "http://www.w3.org/2003/05/soap-envelope";
            var envelope = new XElement(soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", soap),
                new XElement(soap + "Body", new XElement(soap + "Fault",
                    new XElement(soap + "Code", new XElement(soap + "Value", "soap:Sender")),
                    new XElement(soap + "Reason", new XElement(soap + "Text", new XAttribute(XNamespace.Xml + "lang", "pt-BR"), motivo)))));
            Envia(ctx, 500, "<?xml version=\"1.0\" encoding=\"utf-8\"?>" + envelope.ToString(SaveOptions.DisableFormatting));
        }

        static void Envia(HttpListenerContext ctx, int status, string xml)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(xml);
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = "application/soap+xml; charset=utf-8";
            ctx.Response.ContentLength64 = bytes.Length;
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            ctx.Response.OutputStream.Close();
        }
    }
}
