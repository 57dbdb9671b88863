// Stand-in for the city's NFS-e web service, which can't be had here: a small HttpListener program
// that checks signatures, issues NFS-e for the providers in prestadores.xml, keeps them in memory for
// the life of the process, cancels them and finds them. It answers the raw SOAP posts of
// plugin_isse.Transmite (CDATA) and the RPC/encoded calls of the SOAP proxy (escaped text).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.Xml;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Linq;

namespace ServidorIsse
{
    public class Servidor
    {
        private static readonly XNamespace Ns = "http://www.abrasf.org.br/nfse.xsd";
        private const string SoapNs = "http://schemas.xmlsoap.org/soap/envelope/";
        private const int PorPagina = 50;

        private class Nota
        {
            public string Cnpj, Inscricao, Rps;
            public long Numero;
            public XElement InfNfse, Cancelamento;
        }

        private readonly HttpListener ouvinte = new HttpListener();
        private readonly XElement cadastro;
        private readonly List<Nota> notas = new List<Nota>();
        private long protocolo;

        public Servidor(string prefixo)
        {
            cadastro = XElement.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "prestadores.xml"));
            ouvinte.Prefixes.Add(prefixo);
        }

        public static void Main(string[] args)
        {
            string prefixo = args.Length > 0 ? args[0] : "http://localhost:8085/ws/";
            new Servidor(prefixo).Inicia();
            Console.WriteLine("ServidorIsse atendendo em " + prefixo);
            Thread.Sleep(Timeout.Infinite);
        }

        public void Inicia()
        {
            ouvinte.Start();
            new Thread(Atende) { IsBackground = true }.Start();
        }

        public void Para()
        {
            ouvinte.Close();
        }

        // One request at a time, so the register of NFS-e needs no lock.
        private void Atende()
        {
            while (ouvinte.IsListening)
            {
                HttpListenerContext contexto;
                try { contexto = ouvinte.GetContext(); }
                catch (Exception) { return; }
                string corpo = new StreamReader(contexto.Request.InputStream, Encoding.UTF8).ReadToEnd();
                string saida;
                try
                {
                    saida = Responde(corpo);
                }
                catch (Exception ex)
                {
                    contexto.Response.StatusCode = 500;
                    saida = "<SOAP-ENV:Envelope xmlns:SOAP-ENV=\"" + SoapNs + "\"><SOAP-ENV:Body><SOAP-ENV:Fault><faultcode>SOAP-ENV:Server</faultcode><faultstring>" +
                        SecurityElement.Escape(ex.Message) + "</faultstring></SOAP-ENV:Fault></SOAP-ENV:Body></SOAP-ENV:Envelope>";
                }
                byte[] bytes = Encoding.UTF8.GetBytes(saida);
                contexto.Response.ContentType = "text/xml; charset=utf-8";
                contexto.Response.OutputStream.Write(bytes, 0, bytes.Length);
                contexto.Response.Close();
            }
        }

        private string Responde(string corpo)
        {
            XmlDocument soap = new XmlDocument();
            soap.LoadXml(corpo);
            XmlElement operacao = soap.GetElementsByTagName("Body", SoapNs)[0].ChildNodes.OfType<XmlElement>().First();
            XmlElement campo = operacao.ChildNodes.OfType<XmlElement>().First(e => e.LocalName == "xml");
            string pedido = campo.InnerText;
            XElement resposta;
            switch (operacao.LocalName)
            {
                case "EnviarLoteRpsSincrono": resposta = EnviarLoteRpsSincrono(pedido); break;
                case "CancelarNfse": resposta = CancelarNfse(pedido); break;
                case "ConsultarNfseFaixa": resposta = ConsultarNfseFaixa(XElement.Parse(pedido)); break;
                case "ConsultarNfseRps": resposta = ConsultarNfseRps(XElement.Parse(pedido)); break;
                default: throw new NotSupportedException("Operacao nao atendida: " + operacao.LocalName);
            }
            string xml = resposta.ToString(SaveOptions.DisableFormatting);
            // The raw posts send the request in CDATA and get the reply the same way.
            bool cdata = campo.FirstChild is XmlCDataSection;
            return "<?xml version=\"1.0\" encoding=\"UTF-8\"?><SOAP-ENV:Envelope xmlns:SOAP-ENV=\"" + SoapNs + "\" xmlns:ns1=\"" +
                (cdata ? "https://nfse-ws.ecity.maringa.pr.gov.br/v2.01" : operacao.NamespaceURI) +
                "\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:SOAP-ENC=\"http://schemas.xmlsoap.org/soap/encoding/\" SOAP-ENV:encodingStyle=\"http://schemas.xmlsoap.org/soap/encoding/\">" +
                "<SOAP-ENV:Body><ns1:" + operacao.LocalName + "Response><return xsi:type=\"xsd:string\">" +
                (cdata ? "<![CDATA[<?xml version=\"1.0\" encoding=\"utf-8\"?>" + xml + "]]>" : SecurityElement.Escape(xml)) +
                "</return></ns1:" + operacao.LocalName + "Response></SOAP-ENV:Body></SOAP-ENV:Envelope>";
        }

        private XElement EnviarLoteRpsSincrono(string pedido)
        {
            XElement lote = XElement.Parse(pedido).Element(Ns + "LoteRps");
            XName nome = Ns + "EnviarLoteRpsSincronoResposta";
            XElement numeroLote = new XElement(Ns + "NumeroLote", (string)lote.Element(Ns + "NumeroLote"));
            if (!Assinado(pedido))
                return new XElement(nome, numeroLote, ErroAssinatura());
            string cnpj = Documento(lote), inscricao = (string)lote.Element(Ns + "InscricaoMunicipal");
            XElement prestador = cadastro.Elements(Ns + "Prestador").FirstOrDefault(p => DoPrestador(cnpj, inscricao, p));
            if (prestador == null)
                return new XElement(nome, numeroLote, Erro("E02", "Prestador nao cadastrado no municipio", "Informe o CNPJ e a inscricao municipal do prestador"));
            // The service's schema takes the RPS dates as xs:date: AAAA-MM-DD, with no time.
            XElement data = lote.Descendants().FirstOrDefault(e => (e.Name == Ns + "DataEmissao" || e.Name == Ns + "Competencia")
                && !DateTime.TryParseExact(e.Value, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime _));
            if (data != null)
                return new XElement(nome, numeroLote, Erro("E03", data.Name.LocalName + " fora do formato AAAA-MM-DD: " + data.Value, "Informe a data sem a hora"));

            List<XElement> listaRps = lote.Element(Ns + "ListaRps").Elements(Ns + "Rps").ToList();
            List<string> chaves = listaRps.Select(rps => ChaveRps(rps.Descendants(Ns + "IdentificacaoRps").First())).ToList();
            List<XElement> repetidos = new List<XElement>();
            HashSet<string> vistos = new HashSet<string>();
            for (int i = 0; i < listaRps.Count; i++)
            {
                XElement identificacao = listaRps[i].Descendants(Ns + "IdentificacaoRps").First();
                string chave = chaves[i];
                Nota emitida = notas.FirstOrDefault(n => n.Cnpj == cnpj && n.Rps == chave);
                if (emitida != null || !vistos.Add(chave))
                    repetidos.Add(new XElement(Ns + "MensagemRetorno", new XElement(identificacao), new XElement(Ns + "Codigo", "E10"),
                        new XElement(Ns + "Mensagem", "RPS " + chave + " ja convertido em NFS-e" + (emitida != null ? " " + emitida.Numero : " neste lote"))));
            }
            if (repetidos.Count > 0)
                return new XElement(nome, numeroLote, new XElement(Ns + "ListaMensagemRetornoLote", repetidos));

            string agora = Agora();
            XElement listaNfse = new XElement(Ns + "ListaNfse");
            for (int i = 0; i < listaRps.Count; i++)
            {
                Nota nota = new Nota { Cnpj = cnpj, Inscricao = inscricao, Rps = chaves[i] };
                nota.Numero = notas.Where(n => n.Cnpj == cnpj).Select(n => n.Numero).DefaultIfEmpty().Max() + 1;
                nota.InfNfse = Emite(nota, listaRps[i], prestador, agora);
                notas.Add(nota);
                listaNfse.Add(Comp(nota));
            }
            return new XElement(nome, numeroLote, new XElement(Ns + "DataRecebimento", agora),
                new XElement(Ns + "Protocolo", (++protocolo).ToString("D10")), listaNfse);
        }

        private XElement Emite(Nota nota, XElement rps, XElement prestador, string agora)
        {
            XElement servico = rps.Descendants(Ns + "Servico").First();
            XElement valores = servico.Element(Ns + "Valores");
            Func<string, decimal> valor = nome => (decimal?)valores.Element(Ns + nome) ?? 0m;
            decimal servicos = valor("ValorServicos");
            decimal descontos = valor("DescontoIncondicionado") + valor("DescontoCondicionado");
            decimal baseCalculo = servicos - valor("ValorDeducoes") - valor("DescontoIncondicionado");
            decimal iss = Math.Round(baseCalculo * valor("Aliquota") / 100, 2, MidpointRounding.AwayFromZero);
            decimal retido = (int?)servico.Element(Ns + "IssRetido") == 1 ? iss : 0m;
            decimal liquido = servicos - valor("ValorPis") - valor("ValorCofins") - valor("ValorInss") - valor("ValorIr")
                - valor("ValorCsll") - valor("OutrasRetencoes") - retido - descontos;
            string codigo;
            using (SHA1 sha = SHA1.Create())
                codigo = BitConverter.ToString(sha.ComputeHash(Encoding.UTF8.GetBytes(nota.Cnpj + nota.Numero + agora + servicos))).Replace("-", "").Substring(0, 9);
            return new XElement(Ns + "InfNfse",
                new XElement(Ns + "Numero", nota.Numero),
                new XElement(Ns + "CodigoVerificacao", codigo),
                new XElement(Ns + "DataEmissao", agora),
                new XElement(Ns + "ValoresNfse", new XElement(Ns + "BaseCalculo", baseCalculo), new XElement(Ns + "Aliquota", valor("Aliquota")),
                    new XElement(Ns + "ValorIss", iss), new XElement(Ns + "ValorLiquidoNfse", liquido)),
                new XElement(Ns + "EnderecoPrestadorServico", prestador.Element(Ns + "Endereco").Elements()),
                new XElement(cadastro.Element(Ns + "OrgaoGerador")),
                new XElement(Ns + "DeclaracaoPrestacaoServico", rps.Elements()));
        }

        private XElement CancelarNfse(string pedido)
        {
            XName nome = Ns + "CancelarNfseResposta";
            if (!Assinado(pedido))
                return new XElement(nome, ErroAssinatura());
            XElement pedidoCancelamento = XElement.Parse(pedido).Element(Ns + "Pedido");
            XElement identificacao = pedidoCancelamento.Element(Ns + "InfPedidoCancelamento").Element(Ns + "IdentificacaoNfse");
            Nota nota = notas.FirstOrDefault(n => DoPrestador(n.Cnpj, n.Inscricao, identificacao) && n.Numero == (long)identificacao.Element(Ns + "Numero"));
            if (nota == null)
                return new XElement(nome, Erro("E04", "NFS-e nao encontrada", "Confira o numero da NFS-e e o prestador"));
            if (nota.Cancelamento != null)
                return new XElement(nome, Erro("E05", "NFS-e " + nota.Numero + " ja cancelada", "Nenhuma"));
            nota.Cancelamento = new XElement(Ns + "NfseCancelamento", new XAttribute("versao", "2.01"),
                new XElement(Ns + "Confirmacao", pedidoCancelamento, new XElement(Ns + "DataHora", Agora())));
            return new XElement(nome, new XElement(Ns + "RetCancelamento", nota.Cancelamento));
        }

        private XElement ConsultarNfseFaixa(XElement envio)
        {
            XElement faixa = envio.Element(Ns + "Faixa");
            long inicial = (long)faixa.Element(Ns + "NumeroNfseInicial"), final = (long)faixa.Element(Ns + "NumeroNfseFinal");
            int pagina = (int?)envio.Element(Ns + "Pagina") ?? 1;
            List<XElement> achadas = notas.Where(n => DoPrestador(n.Cnpj, n.Inscricao, envio.Element(Ns + "Prestador")) && n.Numero >= inicial && n.Numero <= final)
                .OrderBy(n => n.Numero).Skip((pagina - 1) * PorPagina).Take(PorPagina).Select(Comp).ToList();
            return new XElement(Ns + "ConsultarNfseFaixaResposta", achadas.Count > 0 ? new XElement(Ns + "ListaNfse", achadas)
                : Erro("E06", "Nenhuma NFS-e encontrada na faixa " + inicial + " a " + final, "Confira a faixa e a pagina"));
        }

        private XElement ConsultarNfseRps(XElement envio)
        {
            string chave = ChaveRps(envio.Element(Ns + "IdentificacaoRps"));
            Nota nota = notas.FirstOrDefault(n => DoPrestador(n.Cnpj, n.Inscricao, envio.Element(Ns + "Prestador")) && n.Rps == chave);
            return new XElement(Ns + "ConsultarNfseRpsResposta", nota != null ? Comp(nota)
                : Erro("E07", "Nenhuma NFS-e emitida para o RPS " + chave, "Confira o numero, a serie e o tipo do RPS"));
        }

        private static bool Assinado(string pedido)
        {
            XmlDocument doc = new XmlDocument { PreserveWhitespace = true };
            doc.LoadXml(pedido);
            XmlNodeList assinaturas = doc.GetElementsByTagName("Signature", SignedXml.XmlDsigNamespaceUrl);
            bool valida = assinaturas.Count > 0;
            foreach (XmlElement assinatura in assinaturas)
            {
                SignedXml signedXml = new SignedXml(doc);
                signedXml.LoadXml(assinatura);
                valida = valida && signedXml.CheckSignature();
            }
            return valida;
        }

        private static XElement Comp(Nota nota)
        {
            return new XElement(Ns + "CompNfse", new XElement(Ns + "Nfse", new XAttribute("versao", "2.01"), nota.InfNfse), nota.Cancelamento);
        }

        // Numbers compare as numbers: "0001" and "1" are the same RPS.
        private static string ChaveRps(XElement identificacao)
        {
            return (long)identificacao.Element(Ns + "Numero") + "/" + (string)identificacao.Element(Ns + "Serie") + "/" + (long)identificacao.Element(Ns + "Tipo");
        }

        private static string Documento(XElement identificacao)
        {
            return ((string)identificacao.Element(Ns + "CpfCnpj").Elements().First()).Trim();
        }

        // The same provider: CpfCnpj and InscricaoMunicipal of an identification (or a register entry).
        private static bool DoPrestador(string cnpj, string inscricao, XElement identificacao)
        {
            return cnpj == Documento(identificacao) && inscricao == (string)identificacao.Element(Ns + "InscricaoMunicipal");
        }

        private static string Agora()
        {
            return DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss");
        }

        private static XElement ErroAssinatura()
        {
            return Erro("E01", "Assinatura digital ausente ou invalida", "Assine o pedido com o certificado do prestador");
        }

        private static XElement Erro(string codigo, string mensagem, string correcao)
        {
            return new XElement(Ns + "ListaMensagemRetorno", new XElement(Ns + "MensagemRetorno",
                new XElement(Ns + "Codigo", codigo), new XElement(Ns + "Mensagem", mensagem), new XElement(Ns + "Correcao", correcao)));
        }
    }
}
