/*
 * Converts NFS-e requests between the program's common message types (nfsetipos) and the types of
 * one web service (nfse_isse), then sends RPS batches, cancels an NFS-e and queries NFS-e. Every
 * operation follows the same path: a Converte* method builds the service request, XmlSerializer
 * turns it into text, the text is signed or checked against the schema, it is sent, and the reply
 * is deserialized, converted back to the common type and serialized again into the caller's ref
 * string. Batch sending posts a hand-built SOAP envelope through Transmite. The non-synchronous
 * send also stores each accepted batch in a file under a "controle" folder, and batch queries
 * answer from that file without calling the service. Cancel and the NFS-e queries use the
 * NfseServicesService proxy and set process-wide ServicePointManager options, and the synchronous
 * send reuses the batch path through a per-thread flag that only changes how the reply is shaped.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.IO;
using nfsetipos;
using nfse_isse;
using nfsecomum;
using Funcoes;
using proxy_isse;
using System.Web.Services.Protocols;
using System.Text;

namespace plugins
{
    /// <summary>
    /// Plugin entry point: the Beltaro* methods take a common request, a service URL and a client
    /// certificate, and hand back their answer through the ref string resposta.
    /// BeltaroEnviarLoteRps turns failures after the reply is parsed into E99 messages, and
    /// BeltaroConsultarLoteRps turns all of its failures into E98 messages. The cancel and the two
    /// NFS-e query methods have no handler, so their conversion, validation, transport and
    /// deserialization exceptions reach the caller unchanged.
    /// </summary>
    public class plugin_isse : IPluginSolucao
    {
        /// <summary>
        /// Value handed out by Versao; the longer VERSAO string below is only written to the log
        /// when each operation starts.
        /// </summary>
        private const string VERSAONOVA = "6";
        private const string VERSAO = "v6 04/11/2025";
        /// <summary>
        /// Target namespace passed to ValidadorXml.ValidaXML, together with the schema file name,
        /// by the cancel method and the two NFS-e query methods. The batch methods do not read this
        /// constant and repeat the same namespace inside their string literals, so a change here
        /// does not reach them.
        /// </summary>
        private const string NAMESPACE = "http://www.abrasf.org.br/nfse.xsd";
        /// <summary>
        /// This flag is static and kept per thread, so a batch sent on another thread never sees it.
        /// BeltaroEnviarLoteRpsSincrono sets it around its call to BeltaroEnviarLoteRps, and that
        /// method reads it to choose how the reply is built.
        /// </summary>
        [ThreadStatic]
        private static bool sincrono = false;

        /// <summary>
        /// Fills versao with VERSAONOVA and reads or changes no other state.
        /// </summary>
        public void Versao(ref string versao)
        {
            versao = VERSAONOVA;
        }

        /// <summary>
        /// Server certificate check that the proxy methods install through
        /// ServicePointManager.ServerCertificateValidationCallback. That property is static, so
        /// once any of those methods has run, this check applies to every later HTTPS connection in
        /// the process, the requests made by Transmite included. A certificate is accepted only
        /// when the platform reported no chain, name or availability error, and nothing else is
        /// checked.
        /// </summary>
        private static bool ValidaCertificado(
              object sender,
              X509Certificate certificate,
              X509Chain chain,
              SslPolicyErrors sslPolicyErrors)
        {
            // The subject name is logged before the decision, so the log lists every server
            // certificate seen, whether it is then accepted or refused.
            Log.WriteLine("Validando certificado: " + certificate.GetName());
            return sslPolicyErrors == SslPolicyErrors.None;
        }

        /// <summary>
        /// Fills the production and test base URLs through the ref parameters. Nothing in this
        /// class chooses between them; each operation uses whatever url it receives.
        /// </summary>
        public void RetornaURLs(ref string producao, ref string homologacao)
        {
            producao = "https://isse.MUNICIPIO.UF.gov.br/ws/";
            homologacao = "https://isseteste.MUNICIPIO.UF.gov.br/ws/";
        }


        /// <summary>
        /// Sends an RPS batch and reports the outcome as an EnviarLoteRpsResposta string. The
        /// request is converted, serialized, has its dates cut, is signed on LoteRps and is posted
        /// by Transmite as the synchronous operation, so the service answers with the NFS-e or its
        /// errors at once. The reply is unwrapped, reparsed and rewrapped as a
        /// ConsultarLoteRpsResposta kept in respostaC. Without the sincrono flag that wrapper is
        /// saved as the control file and resposta gets a receipt; with the flag it first goes
        /// through the typed converters.
        /// </summary>
        public void BeltaroEnviarLoteRps(BeltaroEnviarLoteRpsEnvio envio, string url, X509Certificate2 certificado, ref string resposta)
        {
            Log.WriteLine("plugin_isse BeltaroEnviarLoteRps " + VERSAO);

            // Builds the service's own object graph from the common request; every later step
            // works on this copy, while the original envio is still read for the batch number and
            // the CpfCnpj.
            nfse_isse.EnviarLoteRpsEnvio enviov2 = ConverteEnviarLoteRpsEnvio(envio.EnviarLoteRpsEnvio);

            //Serialza envio para String
            Stream streamEnvio = new MemoryStream(500 * 1024);
            // The 500 KB given to the MemoryStream is only a starting capacity, and the stream
            // grows when the batch XML is larger. The bytes are then read back in one Read call,
            // which a MemoryStream fills completely, and decoded as UTF-8 to match the encoding
            // XmlSerializer uses when it writes to a stream.
            XmlSerializer serializerEnvio = new XmlSerializer(typeof(nfse_isse.EnviarLoteRpsEnvio));
            serializerEnvio.Serialize(streamEnvio, enviov2);
            streamEnvio.Seek(0, System.IO.SeekOrigin.Begin);
            byte[] buffer = new byte[streamEnvio.Length];
            streamEnvio.Read(buffer, 0, (int)streamEnvio.Length);
            string xml = System.Text.Encoding.UTF8.GetString(buffer);
            Log.WriteLine("ENVIO convertido\r\n" + xml);

            //Assinatura
            XmlDocument doc = new XmlDocument();
            // The text is loaded into a DOM so element values can be edited in place and the
            // signature inserted into the same document.
            doc.LoadXml(xml);
            // The "*" namespace argument matches DataEmissao whatever namespace it is in, so
            // default-namespace and prefixed elements are both found; every GetElementsByTagName
            // call in this class relies on the same wildcard.
            XmlNodeList list = doc.GetElementsByTagName("DataEmissao", "*");
            // Every DataEmissao in the batch is cut to its first 10 characters, for example
            // "2025-01-15T10:30:00" becomes "2025-01-15".
            // This must happen before signing, because the signature covers LoteRps and any later
            // edit would invalidate it.
            for (int i = 0; (list != null) && (i < list.Count); i++)
            {
                // Values of ten characters or fewer are left untouched, so a date already written
                // as yyyy-MM-dd passes through unchanged.
                if (list[i].InnerText.Length > 10) list[i].InnerText = list[i].InnerText.Substring(0, 10);
            }

            // This applies the same 10-character cut to every Competencia, also before
            // signing.
            XmlNodeList listCompetencia = doc.GetElementsByTagName("Competencia", "*");
            for (int i = 0; (listCompetencia != null) && (i < listCompetencia.Count); i++)
            {
                if (listCompetencia[i].InnerText.Length > 10) listCompetencia[i].InnerText = listCompetencia[i].InnerText.Substring(0, 10);
            }

            //Envia o xml para assinar

            if ((certificado != null))
            {
                Log.WriteLine("certificado versao: " + certificado.Version);
                Log.WriteLine("certificado expira: " + certificado.GetExpirationDateString());

                // Signs the LoteRps element found through its Id attribute. doc is passed by ref,
                // so the signed document is read back from doc afterwards rather than from the
                // earlier xml string.
                AssinadorXml.AssinaXML(certificado, "LoteRps", "Id", null, ref doc);
            }

            // xml now holds the signed text; the signature would no longer match if the document
            // were edited after this point.
            xml = doc.OuterXml;
            Log.WriteLine("ENVIO assinado\r\n" + xml);

            // The operation name is fixed to the synchronous one, so both BeltaroEnviarLoteRps and
            // BeltaroEnviarLoteRpsSincrono receive an immediate result from the service. The batch
            // CpfCnpj is passed only as the key for the naoEnviaProtocolo setting read inside
            // Transmite.
            string respostaTL = Transmite(url, certificado, "EnviarLoteRpsSincrono", xml, envio.EnviarLoteRpsEnvio.LoteRps.CpfCnpj.Item);
            Log.WriteLine("resposta padrao: \n" + respostaTL);
            // Removes the SOAP envelope opening, the CDATA start and the inner XML declaration as
            // one literal string. Replace changes nothing unless the reply contains exactly these
            // characters, spacing and attribute order included; any other wrapping stays in the
            // text and reaches the parser as it is.
            respostaTL = respostaTL.Replace("<?xml version=\"1.0\" encoding=\"UTF-8\"?><SOAP-ENV:Envelope xmlns:SOAP-ENV=\"http://schemas.xmlsoap.org/soap/envelope/\" xmlns:ns1=\"https://nfse-ws.ecity.maringa.pr.gov.br/v2.01\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:SOAP-ENC=\"http://schemas.xmlsoap.org/soap/encoding/\" SOAP-ENV:encodingStyle=\"http://schemas.xmlsoap.org/soap/encoding/\"><SOAP-ENV:Body><ns1:EnviarLoteRpsSincronoResponse><return xsi:type=\"xsd:string\"><![CDATA[<?xml version=\"1.0\" encoding=\"utf-8\"?>", "");
            // Removes the matching CDATA end and envelope closing under the same exact-match rule,
            // so when both match only the service's own response XML is left.
            respostaTL = respostaTL.Replace("]]></return></ns1:EnviarLoteRpsSincronoResponse></SOAP-ENV:Body></SOAP-ENV:Envelope>", "");
            Log.WriteLine("nova resposta formatada: \n" + respostaTL);

            //Verifica
            respostaTL = retiraQuebraLinha(respostaTL);
            // Only &lt; and &gt; are decoded, which turns an entity-escaped payload back into
            // markup. Other entities such as &amp; stay encoded.
            respostaTL = respostaTL.Replace("&lt;", "<");
            respostaTL = respostaTL.Replace("&gt;", ">");
            Log.WriteLine("retiraQuebraLinha: " + respostaTL);
            doc = new XmlDocument();
            // Parses the cleaned reply. This happens before the try block below, so a reply that
            // is not well-formed XML raises an XmlException to the caller instead of producing an
            // E99 answer.
            doc.LoadXml(respostaTL);
            string respostaC = "";
            string numeroLote = null;
            string dataRecebimento = null;

            // A non-empty ListaNfse means the service issued the NFS-e; the error lists are looked
            // at only when it is absent or empty.
            XmlNodeList sucesso = doc.GetElementsByTagName("ListaNfse", "*");

            if ((sucesso != null && sucesso.Count > 0) && sucesso[0].HasChildNodes)
            {
                list = doc.GetElementsByTagName("DataEmissao", "*");
                if ((list != null && list.Count > 0) && list[0].HasChildNodes)
                {
                    // dataRecebimento is the DataEmissao of the first issued NFS-e, the only date
                    // from the reply that reaches the receipt.
                    dataRecebimento = list[0].InnerText;
                }

                // numeroLote comes from the request, not from the reply, and is set only on this
                // success branch; later a non-null numeroLote is what marks the send as
                // successful.
                numeroLote = envio.EnviarLoteRpsEnvio.LoteRps.NumeroLote;
                // Situacao 4 is the same value ConverteConsultarLoteRpsResposta gives an NFS-e
                // list, so the wrapper and the typed conversion agree on it.
                respostaC = "<ConsultarLoteRpsResposta xmlns=\"http://www.abrasf.org.br/nfse.xsd\"><Situacao>4</Situacao>" + sucesso[0].OuterXml + "</ConsultarLoteRpsResposta>";
            }
            else
            {
                // ListaMensagemRetorno is tried before ListaMensagemRetornoLote, and both give
                // Situacao 3. If neither has children and ListaNfse was empty too, respostaC stays
                // an empty string; the steps below then fail on it, and the outer catch answers
                // with E99 on both the plain and the synchronous path.
                XmlNodeList erro = doc.GetElementsByTagName("ListaMensagemRetorno", "*");
                if ((erro != null && erro.Count > 0) && erro[0].HasChildNodes)
                {
                    respostaC = "<ConsultarLoteRpsResposta xmlns=\"http://www.abrasf.org.br/nfse.xsd\"><Situacao>3</Situacao>" + erro[0].OuterXml + "</ConsultarLoteRpsResposta>";
                }
                else
                {
                    XmlNodeList erroSincrono = doc.GetElementsByTagName("ListaMensagemRetornoLote", "*");
                    if ((erroSincrono != null && erroSincrono.Count > 0) && erroSincrono[0].HasChildNodes)
                    {
                        respostaC = "<ConsultarLoteRpsResposta xmlns=\"http://www.abrasf.org.br/nfse.xsd\"><Situacao>3</Situacao>" + erroSincrono[0].OuterXml + "</ConsultarLoteRpsResposta>";
                    }
                }
            }
            Log.WriteLine("RESPOSTA convertida para consulta\r\n" + respostaC);

            // Everything after the reply is parsed runs under this handler, so conversion and
            // control-file errors come back as an EnviarLoteRpsResposta carrying the exception
            // text in Correcao.
            try
            {
                XmlDocument doc1 = new XmlDocument();
                XmlNodeList nl;
                XmlNodeList nlDataEmissao;
                XmlNodeList nlMensagemRetorno;
                XmlNodeList nlCodigoMensagemRetorno;
                XmlNodeList nlMensagem;

                // Reads the per-thread flag set by BeltaroEnviarLoteRpsSincrono; a plain call on
                // the same thread sees false, because that method clears it in its finally block.
                if (sincrono)
                {
                    //Coverte para objeto
                    streamEnvio = new MemoryStream(500 * 1024);
                    // respostaC is deserialized as the service's ConsultarLoteRpsResposta, so the
                    // wrapper built above must fit that type. A failure here happens before the
                    // inner try and is caught by the outer one.
                    buffer = System.Text.Encoding.UTF8.GetBytes(respostaC);
                    streamEnvio.Write(buffer, 0, buffer.Length);

                    streamEnvio.Seek(0, System.IO.SeekOrigin.Begin);
                    serializerEnvio = new XmlSerializer(typeof(nfse_isse.ConsultarLoteRpsResposta));
                    nfse_isse.ConsultarLoteRpsResposta objResposta = (nfse_isse.ConsultarLoteRpsResposta)serializerEnvio.Deserialize(streamEnvio);

                    //Coverte Objeto recebido para Objeto padrao
                    nfsetipos.ConsultarLoteRpsResposta resp = ConverteConsultarLoteRpsResposta(objResposta);

                    //Converte Resposta para String
                    streamEnvio = new MemoryStream(500 * 1024);
                    // Serializing the common type yields a document in the common schema, which is
                    // then searched by local name to build the final receipt.
                    serializerEnvio = new System.Xml.Serialization.XmlSerializer(typeof(nfsetipos.ConsultarLoteRpsResposta));
                    serializerEnvio.Serialize(streamEnvio, resp);

                    streamEnvio.Seek(0, System.IO.SeekOrigin.Begin);
                    buffer = new byte[streamEnvio.Length];
                    streamEnvio.Read(buffer, 0, (int)streamEnvio.Length);

                    resposta = System.Text.Encoding.UTF8.GetString(buffer);

                    try
                    {
                        doc1.LoadXml(resposta);
                        // GetElementsByTagName returns matches in document order, so nl[0] is the
                        // first Numero element the serialized NFS-e contains, whichever element
                        // that is.
                        nl = doc1.GetElementsByTagName("Numero", "*");
                        nlDataEmissao = doc1.GetElementsByTagName("DataEmissao", "*");

                        nlMensagemRetorno = doc1.GetElementsByTagName("MensagemRetorno", "*");
                        nlCodigoMensagemRetorno = doc1.GetElementsByTagName("Codigo", "*");
                        nlMensagem = doc1.GetElementsByTagName("Mensagem", "*");

                        // Any MensagemRetorno, from either kind of message list, turns the answer
                        // into an error receipt built from the first Codigo and the first Mensagem
                        // in the document.
                        if ((nlMensagemRetorno != null && nlMensagemRetorno.Count > 0))
                        {
                            // The iso-8859-1 declaration is only text inside the string; nothing
                            // in this method re-encodes the content to match it.
                            resposta = "<?xml version=\"1.0\" encoding=\"iso-8859-1\"?>" +
                            "<EnviarLoteRpsResposta xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns=\"http://www.abrasf.org.br/nfse.xsd\">" +
                            "<ListaMensagemRetorno>" +
                            "<MensagemRetorno><Codigo>" + nlCodigoMensagemRetorno[0].InnerText +
                            "</Codigo><Mensagem>" + nlMensagem[0].InnerText +
                            " </Mensagem></MensagemRetorno></ListaMensagemRetorno></EnviarLoteRpsResposta>";
                        }
                        else
                        {
                            // If there is neither a message nor a Numero, resposta keeps the
                            // serialized ConsultarLoteRpsResposta. It holds no Protocolo, so
                            // Protocolo is filled with the batch number, as in the plain branch.
                            if (nl != null && nl.Count > 0)
                            {
                                // NumeroLote takes the first Numero of the serialized NFS-e and
                                // DataRecebimento its first DataEmissao, while Protocolo is the
                                // request's batch number. No control file is written on this path,
                                // so BeltaroConsultarLoteRps finds one for a synchronously sent
                                // batch only if an earlier plain send with the same CpfCnpj and
                                // number left it.
                                resposta = "<?xml version=\"1.0\" encoding=\"iso-8859-1\"?><EnviarLoteRpsResposta xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns=\"http://www.abrasf.org.br/nfse.xsd\">" +
                                       "<NumeroLote>" + nl[0].InnerText + "</NumeroLote>" +
                                       "<DataRecebimento>" + nlDataEmissao[0].InnerText + "</DataRecebimento>" +
                                       "<Protocolo>" + numeroLote + "</Protocolo></EnviarLoteRpsResposta>";
                            }
                        }
                    }
                    catch (Exception ex1)
                    {
                        // Errors while reading the converted reply, such as a null entry from an
                        // empty node list, end here as an E99 receipt with the exception message
                        // in Correcao.
                        Log.WriteLine("Nota com erro 1: catch: " + ex1.Message);
                        resposta =
                            "<EnviarLoteRpsResposta xmlns=\"http://www.abrasf.org.br/nfse.xsd\">" +
                                "<ListaMensagemRetorno>" +
                                "<MensagemRetorno>" +
                                    "<Codigo>E99</Codigo>" +
                                    "<Mensagem>Verficiar Log do integrador para identificar erro</Mensagem>" +
                                    "<Correcao>" + ex1.Message + "</Correcao>" +
                            "</MensagemRetorno>" +
                            "</ListaMensagemRetorno>" +
                        "</EnviarLoteRpsResposta>";
                    }
                }
                else
                {
                    // An empty respostaC throws here with a missing root element error, which the
                    // outer catch turns into the E99 answer.
                    doc1.LoadXml(respostaC);
                    // Only the Codigo and Mensagem lists are used on this path; the receipt's
                    // batch number and date come from numeroLote and dataRecebimento gathered
                    // before the try.
                    nl = doc1.GetElementsByTagName("Numero", "*");
                    nlDataEmissao = doc1.GetElementsByTagName("DataEmissao", "*");

                    nlMensagemRetorno = doc1.GetElementsByTagName("MensagemRetorno", "*");
                    nlCodigoMensagemRetorno = doc1.GetElementsByTagName("Codigo", "*");
                    nlMensagem = doc1.GetElementsByTagName("Mensagem", "*");

                    // The success receipt is built only when ListaNfse was found above, because
                    // only that branch assigns numeroLote.
                    if ((numeroLote != null))
                    {
                        // Protocolo is filled with the batch number. BeltaroConsultarLoteRps later
                        // receives this value as Protocolo and uses it to find the control file,
                        // so both must stay equal.
                        resposta = "<EnviarLoteRpsResposta xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns=\"http://www.abrasf.org.br/nfse.xsd\">" +
                           "<NumeroLote>" + numeroLote + "</NumeroLote>" +
                           "<DataRecebimento>" + dataRecebimento + "</DataRecebimento>" +
                           "<Protocolo>" + numeroLote + "</Protocolo></EnviarLoteRpsResposta>";

                        //Gera o arquivo de controle para ser pesquisado no BeltaroConsultarLoteRps

                        if (!System.IO.Directory.Exists("controle"))
                            System.IO.Directory.CreateDirectory("controle");

                        // The control file name is the provider CpfCnpj, a dot, and the batch
                        // number, for example "12345678000199.15". BeltaroConsultarLoteRps builds
                        // the same key from Prestador and Protocolo, so the two formats must
                        // change together. StreamWriter overwrites an existing file, so resending
                        // the same batch number replaces the earlier record.
                        string strArq = envio.EnviarLoteRpsEnvio.LoteRps.CpfCnpj.Item + "." + numeroLote;
                        // The path is relative to the process's current directory and uses a
                        // backslash separator, so the sender and BeltaroConsultarLoteRps must run
                        // with the same working directory to meet at the same file.
                        System.IO.StreamWriter arq = new System.IO.StreamWriter("controle\\" + strArq);
                        // respostaC is stored rather than the receipt, because
                        // BeltaroConsultarLoteRps looks for CompNfse, Numero, Serie and the other
                        // NFS-e fields in what it reads back.
                        arq.WriteLine(respostaC);
                        arq.Close();

                    }
                    else
                    {
                        // On this path respostaC always holds a message list, since an empty one
                        // already threw. The first Codigo and Mensagem are copied; if the list has
                        // no Codigo, the node list indexer returns null, the InnerText access
                        // throws, and the outer catch answers E99.
                        resposta = "<?xml version=\"1.0\" encoding=\"iso-8859-1\"?><EnviarLoteRpsResposta xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns=\"http://www.abrasf.org.br/nfse.xsd\">" +
                            "<ListaMensagemRetorno>" +
                            "<MensagemRetorno><Codigo>" + nlCodigoMensagemRetorno[0].InnerText +
                            "</Codigo><Mensagem>" + nlMensagem[0].InnerText +
                            " </Mensagem></MensagemRetorno></ListaMensagemRetorno></EnviarLoteRpsResposta>";
                    }

                }
            }
            catch (Exception ex2)
            {
                // Last resort for any failure after parsing: the caller still receives an
                // EnviarLoteRpsResposta, here with code E99 and the exception message in Correcao.
                Log.WriteLine("Nota com erro 2: catch: " + ex2.Message);
                resposta =
                    "<EnviarLoteRpsResposta xmlns=\"http://www.abrasf.org.br/nfse.xsd\">" +
                        "<ListaMensagemRetorno>" +
                        "<MensagemRetorno>" +
                            "<Codigo>E99</Codigo>" +
                            "<Mensagem>Verficiar Log do integrador para identificar erro</Mensagem>" +
                            "<Correcao>" + ex2.Message + "</Correcao>" +
                    "</MensagemRetorno>" +
                    "</ListaMensagemRetorno>" +
                "</EnviarLoteRpsResposta>";
            }


        }

        /// <summary>
        /// Runs the shared batch path once with sincrono set, so the service reply is converted
        /// through the typed response classes and the receipt is built from the serialized NFS-e,
        /// with no control file written.
        /// </summary>
        public void BeltaroEnviarLoteRpsSincrono(BeltaroEnviarLoteRpsEnvio envio, string url, X509Certificate2 certificado, int tentativas, int intervalo, ref string resposta)
        {
            // This routes the call through BeltaroEnviarLoteRps with the synchronous reply format.
            // The flag is cleared however that call ends, an exception included.
            sincrono = true;
            try
            {
                BeltaroEnviarLoteRps(envio, url, certificado, ref resposta);
            }
            finally
            {
                sincrono = false;
            }
        }


        /// <summary>
        /// Answers a batch query from the control file written by BeltaroEnviarLoteRps instead of
        /// calling the service. The stored wrapper is reduced to a minimal ConsultarLoteRpsResposta
        /// describing its first NFS-e, or to an error answer when it holds no NFS-e.
        /// </summary>
        public void BeltaroConsultarLoteRps(BeltaroConsultarLoteRpsEnvio envio, string url, X509Certificate2 certificado, ref string resposta)
        {
            Log.WriteLine("plugin_isse BeltaroConsultarLoteRps " + VERSAO);

            try
            {
                // This key must match the one written by BeltaroEnviarLoteRps. If no file exists
                // for it, StreamReader throws, and the catch below answers with E98 and the
                // exception text.
                string strArq = envio.ConsultarLoteRpsEnvio.Prestador.CpfCnpj.Item + "." + envio.ConsultarLoteRpsEnvio.Protocolo;

                // Reads the whole file into resposta, which then serves as the source text for the
                // answer built below.
                System.IO.StreamReader arq = new System.IO.StreamReader("controle\\" + strArq);
                resposta = arq.ReadToEnd();
                arq.Close();

                XmlDocument doc1 = new XmlDocument();
                doc1.LoadXml(resposta);
                // The node lists are gathered by local name over the whole stored document, and
                // every value below comes from the first match except the RPS number.
                XmlNodeList ListaNfses = doc1.GetElementsByTagName("CompNfse", "*");
                XmlNodeList nl = doc1.GetElementsByTagName("Numero", "*");
                XmlNodeList nlSerie = doc1.GetElementsByTagName("Serie", "*");
                XmlNodeList nlTipo = doc1.GetElementsByTagName("Tipo", "*");
                XmlNodeList nlDataEmissao = doc1.GetElementsByTagName("DataEmissao", "*");
                XmlNodeList nlCodigoVerificacao = doc1.GetElementsByTagName("CodigoVerificacao", "*");

                // CompNfse present means the stored reply was a success; only the first NFS-e is
                // reported, however many the file holds.
                if ((ListaNfses != null && ListaNfses.Count > 0))
                {
                    // The RPS number takes nl[2] when the document has more than two Numero
                    // elements and nl[1] otherwise. For example, with three Numero elements the
                    // third one is used; with exactly one, nl[1] is null, the access throws and
                    // the catch answers E98. Status is fixed at 1 and Competencia repeats the
                    // emission date.
                    resposta =
                    "<ConsultarLoteRpsResposta xmlns=\"http://www.abrasf.org.br/nfse.xsd\"><Situacao>4</Situacao>" +
                     "<ListaNfse><CompNfse><Nfse><InfNfse><Numero>" + nl[0].InnerText + "</Numero>" +
                    "<CodigoVerificacao>" + nlCodigoVerificacao[0].InnerText + "</CodigoVerificacao>" +
                    "<DataEmissao>" + nlDataEmissao[0].InnerText + "</DataEmissao>" +
                    "<DeclaracaoPrestacaoServico><InfDeclaracaoPrestacaoServico><Rps><IdentificacaoRps><Numero>" + (nl.Count > 2 ? nl[2].InnerText : nl[1].InnerText) + "</Numero>" +
                    "<Serie>" + nlSerie[0].InnerText + "</Serie>" +
                    "<Tipo>" + nlTipo[0].InnerText + "</Tipo></IdentificacaoRps>" +
                    "<DataEmissao>" + nlDataEmissao[0].InnerText + "</DataEmissao>" +
                    "<Status>1</Status></Rps>" +
                    "<Competencia>" + nlDataEmissao[0].InnerText + "</Competencia>" +
                    "</InfDeclaracaoPrestacaoServico></DeclaracaoPrestacaoServico>" +
                    "</InfNfse></Nfse></CompNfse></ListaNfse></ConsultarLoteRpsResposta>";

                }
                else
                {
                    // With no CompNfse the stored text is concatenated into Mensagem as it is, so
                    // its markup becomes child content of Mensagem rather than escaped text.
                    resposta = "<ConsultarLoteRpsResposta xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns=\"http://www.abrasf.org.br/nfse.xsd\"><Situacao>3</Situacao><ListaMensagemRetorno><MensagemRetorno><Codigo>E99</Codigo><Mensagem>" + resposta + "</Mensagem></MensagemRetorno></ListaMensagemRetorno></ConsultarLoteRpsResposta>";
                }
            }
            catch (Exception ex)
            {
                // Any failure, including the case where no control file exists for the key, ends
                // here as Situacao 3 with code E98 and the exception message.
                resposta = "<ConsultarLoteRpsResposta xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns=\"http://www.abrasf.org.br/nfse.xsd\"><Situacao>3</Situacao><ListaMensagemRetorno><MensagemRetorno><Codigo>E98</Codigo><Mensagem>" + ex.Message + "</Mensagem></MensagemRetorno></ListaMensagemRetorno></ConsultarLoteRpsResposta>";
            }
        }

        /// <summary>
        /// Cancels one NFS-e through the service proxy: converts the request, signs
        /// InfPedidoCancelamento, checks it against the schema, sends it, then maps the reply back
        /// to the common CancelarNfseResposta. There is no try block, so conversion, transport and
        /// deserialization errors all reach the caller.
        /// </summary>
        public void BeltaroCancelarNfse(BeltaroCancelarNfseEnvio envio, string url, X509Certificate2 certificado, ref string resposta)
        {
            Log.WriteLine("plugin_isse BeltaroCancelarNfse " + VERSAO);
            // ConverteCancelarNfseEnvio may shorten the NFS-e number, and the signature below is
            // computed over the shortened value.
            nfse_isse.CancelarNfseEnvio envioV2 = ConverteCancelarNfseEnvio(envio.CancelarNfseEnvio);

            //Serialza envio para String
            Stream streamEnvio = new MemoryStream(500 * 1024);
            XmlSerializer serializerEnvio = new XmlSerializer(typeof(nfse_isse.CancelarNfseEnvio));
            serializerEnvio.Serialize(streamEnvio, envioV2);
            streamEnvio.Seek(0, System.IO.SeekOrigin.Begin);
            byte[] buffer = new byte[streamEnvio.Length];
            streamEnvio.Read(buffer, 0, (int)streamEnvio.Length);
            string xml = System.Text.Encoding.UTF8.GetString(buffer);
            Log.WriteLine("ENVIO convertido\r\n" + xml);

            //Assinatura
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            // The signature is added before schema validation, so the check below sees the
            // Signature element as part of the document.
            AssinadorXml.AssinaXML(certificado, "InfPedidoCancelamento", "Id", null, ref doc);
            xml = doc.OuterXml;
            Log.WriteLine("ENVIO assinado\r\n" + xml);

            // Validation runs on the signed document against the schema file named here, under
            // NAMESPACE, and always before any network call.
            ValidadorXml.ValidaXML(NAMESPACE, "nfse_isse.xsd", doc);

            NfseServicesService nfse = new NfseServicesService();
            // The proxy's Url is overwritten with the url argument, so the service address used
            // comes from the caller.
            nfse.Url = url;

            // The match is case-sensitive: only a URL starting with lowercase "https" installs the
            // callback and attaches the client certificate.
            if (url.StartsWith("https"))
            {
                // Assigning the static callback replaces any callback installed earlier in the
                // process.
                ServicePointManager.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(ValidaCertificado);
                nfse.ClientCertificates.Add(certificado);
            }

            //naoEnviaProtocolo
            string naoEnviaProtocolo = FunGenericas.BuscaComplementosConfigurador(envio.CancelarNfseEnvio.Pedido.InfPedidoCancelamento.IdentificacaoNfse.CpfCnpj.Item, "naoEnviaProtocolo".Trim().ToLower());

            if (!naoEnviaProtocolo.Equals("sim"))
            {
                // Both assignments are static and process-wide. SecurityProtocol is set to TLS 1.2
                // alone, replacing the earlier value instead of adding to it, and
                // Expect100Continue false makes requests send the body without waiting for a 100
                // Continue reply.
                ServicePointManager.Expect100Continue = false;
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            }


            //Envia o xml
            string respostaTL = nfse.CancelarNfse(xml);
            Log.WriteLine("RESPOSTA\r\n" + respostaTL);

            //Coverte para objeto
            streamEnvio = new MemoryStream(500 * 1024);
            // The raw reply is deserialized as the service's CancelarNfseResposta, so it must be a
            // bare document of that type.
            buffer = System.Text.Encoding.UTF8.GetBytes(respostaTL);
            streamEnvio.Write(buffer, 0, buffer.Length);

            streamEnvio.Seek(0, System.IO.SeekOrigin.Begin);
            serializerEnvio = new XmlSerializer(typeof(nfse_isse.CancelarNfseResposta));
            nfse_isse.CancelarNfseResposta objResposta = (nfse_isse.CancelarNfseResposta)serializerEnvio.Deserialize(streamEnvio);

            //Coverte Objeto recebido para Objeto padrao
            nfsetipos.CancelarNfseResposta resp = ConverteCancelarNfseResposta(objResposta);

            //Converte Resposta para String
            streamEnvio = new MemoryStream(500 * 1024);
            serializerEnvio = new System.Xml.Serialization.XmlSerializer(typeof(nfsetipos.CancelarNfseResposta));
            serializerEnvio.Serialize(streamEnvio, resp);

            streamEnvio.Seek(0, System.IO.SeekOrigin.Begin);
            buffer = new byte[streamEnvio.Length];
            streamEnvio.Read(buffer, 0, (int)streamEnvio.Length);

            // resposta receives the common type serialized and decoded as UTF-8, the same round
            // trip used for the request.
            resposta = System.Text.Encoding.UTF8.GetString(buffer);
            Log.WriteLine("RESPOSTA convertida\r\n" + respostaTL);


        }

        /// <summary>
        /// Looks up NFS-e by number range through the proxy. The request is checked against the
        /// schema but not signed, and it is sent after the same HTTPS and ServicePointManager setup
        /// as the cancel method.
        /// </summary>
        public void BeltaroConsultarNfse(BeltaroConsultarNfseEnvio envio, string url, X509Certificate2 certificado, ref string resposta)
        {
            Log.WriteLine("plugin_isse BeltaroConsultarNfse " + VERSAO);
            // The converter puts the same number at both ends of the range, so a single NFS-e is
            // asked for.
            nfse_isse.ConsultarNfseFaixaEnvio envioV2 = ConverteConsultarNfseEnvio(envio.ConsultarNfseFaixaEnvio);

            //Serialza envio para String
            Stream streamEnvio = new MemoryStream(500 * 1024);
            XmlSerializer serializerEnvio = new XmlSerializer(typeof(nfse_isse.ConsultarNfseFaixaEnvio));
            serializerEnvio.Serialize(streamEnvio, envioV2);
            streamEnvio.Seek(0, System.IO.SeekOrigin.Begin);
            byte[] buffer = new byte[streamEnvio.Length];
            streamEnvio.Read(buffer, 0, (int)streamEnvio.Length);
            string xml = System.Text.Encoding.UTF8.GetString(buffer);
            Log.WriteLine("ENVIO convertido\r\n" + xml);

            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            ValidadorXml.ValidaXML(NAMESPACE, "nfse_isse.xsd", doc);

            NfseServicesService nfse = new NfseServicesService();
            nfse.Url = url;

            if (url.StartsWith("https"))
            {
                ServicePointManager.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(ValidaCertificado);
                nfse.ClientCertificates.Add(certificado);
            }

            //naoEnviaProtocolo
            string naoEnviaProtocolo = FunGenericas.BuscaComplementosConfigurador(envio.ConsultarNfseFaixaEnvio.Prestador.CpfCnpj.Item, "naoEnviaProtocolo".Trim().ToLower());

            // Same setting check as in the cancel method, keyed here by the Prestador CpfCnpj.
            if (!naoEnviaProtocolo.Equals("sim"))
            {
                ServicePointManager.Expect100Continue = false;
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            }

            //Envia o xml
            string respostaTL = nfse.ConsultarNfseFaixa(xml);
            Log.WriteLine("RESPOSTA\r\n" + respostaTL);

            //Coverte para objeto
            streamEnvio = new MemoryStream(500 * 1024);
            buffer = System.Text.Encoding.UTF8.GetBytes(respostaTL);
            streamEnvio.Write(buffer, 0, buffer.Length);

            streamEnvio.Seek(0, System.IO.SeekOrigin.Begin);
            serializerEnvio = new XmlSerializer(typeof(nfse_isse.ConsultarNfseFaixaResposta));
            // The converter keeps only the first CompNfse of the returned list.
            nfse_isse.ConsultarNfseFaixaResposta objResposta = (nfse_isse.ConsultarNfseFaixaResposta)serializerEnvio.Deserialize(streamEnvio);

            //Coverte Objeto recebido para Objeto padrao
            nfsetipos.ConsultarNfseFaixaResposta resp = ConverteConsultarNfseResposta(objResposta);

            //Converte Resposta para String
            streamEnvio = new MemoryStream(500 * 1024);
            serializerEnvio = new System.Xml.Serialization.XmlSerializer(typeof(nfsetipos.ConsultarNfseFaixaResposta));
            serializerEnvio.Serialize(streamEnvio, resp);

            streamEnvio.Seek(0, System.IO.SeekOrigin.Begin);
            buffer = new byte[streamEnvio.Length];
            streamEnvio.Read(buffer, 0, (int)streamEnvio.Length);

            resposta = System.Text.Encoding.UTF8.GetString(buffer);
            Log.WriteLine("RESPOSTA convertida\r\n" + respostaTL);

        }

        /// <summary>
        /// Looks up the NFS-e issued for one RPS, identified by number, series and type, through
        /// the proxy; like the range query it is validated but not signed, and its exceptions reach
        /// the caller.
        /// </summary>
        public void BeltaroConsultarNfseRps(BeltaroConsultarNfseRpsEnvio envio, string url, X509Certificate2 certificado, ref string resposta)
        {
            Log.WriteLine("plugin_isse BeltaroConsultarNfseRps " + VERSAO);
            nfse_isse.ConsultarNfseRpsEnvio envioV2 = ConverteConsultarNfseRpsEnvio(envio.ConsultarNfseRpsEnvio);

            //Serialza envio para String
            Stream streamEnvio = new MemoryStream(500 * 1024);
            XmlSerializer serializerEnvio = new XmlSerializer(typeof(nfse_isse.ConsultarNfseRpsEnvio));
            serializerEnvio.Serialize(streamEnvio, envioV2);
            streamEnvio.Seek(0, System.IO.SeekOrigin.Begin);
            byte[] buffer = new byte[streamEnvio.Length];
            streamEnvio.Read(buffer, 0, (int)streamEnvio.Length);
            string xml = System.Text.Encoding.UTF8.GetString(buffer);
            Log.WriteLine("ENVIO convertido\r\n" + xml);

            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            ValidadorXml.ValidaXML(NAMESPACE, "nfse_isse.xsd", doc);

            NfseServicesService nfse = new NfseServicesService();
            nfse.Url = url;

            if (url.StartsWith("https"))
            {
                ServicePointManager.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(ValidaCertificado);
                nfse.ClientCertificates.Add(certificado);
            }

            //naoEnviaProtocolo
            string naoEnviaProtocolo = FunGenericas.BuscaComplementosConfigurador(envio.ConsultarNfseRpsEnvio.Prestador.CpfCnpj.Item, "naoEnviaProtocolo".Trim().ToLower());

            if (!naoEnviaProtocolo.Equals("sim"))
            {
                ServicePointManager.Expect100Continue = false;
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            }

            //Envia o xml
            string respostaTL = nfse.ConsultarNfseRps(xml);
            Log.WriteLine("RESPOSTA\r\n" + respostaTL);

            //Coverte para objeto
            streamEnvio = new MemoryStream(500 * 1024);
            buffer = System.Text.Encoding.UTF8.GetBytes(respostaTL);
            streamEnvio.Write(buffer, 0, buffer.Length);

            streamEnvio.Seek(0, System.IO.SeekOrigin.Begin);
            serializerEnvio = new XmlSerializer(typeof(nfse_isse.ConsultarNfseRpsResposta));
            // A success reply carries a single CompNfse rather than a list, and
            // ConverteConsultarNfseRpsResposta relies on that shape.
            nfse_isse.ConsultarNfseRpsResposta objResposta = (nfse_isse.ConsultarNfseRpsResposta)serializerEnvio.Deserialize(streamEnvio);

            //Coverte Objeto recebido para Objeto padrao
            nfsetipos.ConsultarNfseRpsResposta resp = ConverteConsultarNfseRpsResposta(objResposta);

            //Converte Resposta para String
            streamEnvio = new MemoryStream(500 * 1024);
            serializerEnvio = new System.Xml.Serialization.XmlSerializer(typeof(nfsetipos.ConsultarNfseRpsResposta));
            serializerEnvio.Serialize(streamEnvio, resp);

            streamEnvio.Seek(0, System.IO.SeekOrigin.Begin);
            buffer = new byte[streamEnvio.Length];
            streamEnvio.Read(buffer, 0, (int)streamEnvio.Length);

            resposta = System.Text.Encoding.UTF8.GetString(buffer);
            Log.WriteLine("RESPOSTA convertida\r\n" + respostaTL);
        }

        //EnviarLoteRpsEnvio
        public nfse_isse.EnviarLoteRpsEnvio ConverteEnviarLoteRpsEnvio(nfsetipos.EnviarLoteRpsEnvio orig)
        {
            // Copies the batch field by field into the service's types. The RPS array is sized
            // from QuantidadeRps, not from the source array, so the two must agree: with
            // QuantidadeRps 2 and three RPS only the first two are sent, and with QuantidadeRps 3
            // and two RPS the loop throws IndexOutOfRangeException.
            nfse_isse.EnviarLoteRpsEnvio dest = new nfse_isse.EnviarLoteRpsEnvio();

            //LoteRPS
            dest.LoteRps = new nfse_isse.tcLoteRps();
            dest.LoteRps.Id = orig.LoteRps.Id;
            dest.LoteRps.versao = orig.LoteRps.versao;
            dest.LoteRps.NumeroLote = orig.LoteRps.NumeroLote;
            dest.LoteRps.CpfCnpj = new nfse_isse.tcCpfCnpj();
            // Any document type other than Cnpj becomes Cpf; the batch provider, each RPS provider
            // and each taker are converted with this same two-way rule.
            dest.LoteRps.CpfCnpj.ItemElementName = (orig.LoteRps.CpfCnpj.ItemElementName == nfsetipos.ItemChoiceType.Cnpj) ? nfse_isse.ItemChoiceType.Cnpj : nfse_isse.ItemChoiceType.Cpf;
            dest.LoteRps.CpfCnpj.Item = orig.LoteRps.CpfCnpj.Item;
            dest.LoteRps.InscricaoMunicipal = orig.LoteRps.InscricaoMunicipal;
            dest.LoteRps.QuantidadeRps = orig.LoteRps.QuantidadeRps;
            dest.LoteRps.ListaRps = new nfse_isse.tcDeclaracaoPrestacaoServico[dest.LoteRps.QuantidadeRps];
            for (int i = 0; i < dest.LoteRps.QuantidadeRps; i++)
            {
                dest.LoteRps.ListaRps[i] = new nfse_isse.tcDeclaracaoPrestacaoServico();
                dest.LoteRps.ListaRps[i].InfDeclaracaoPrestacaoServico = new nfse_isse.tcInfDeclaracaoPrestacaoServico();
                nfse_isse.tcInfDeclaracaoPrestacaoServico infDest = dest.LoteRps.ListaRps[i].InfDeclaracaoPrestacaoServico;
                nfsetipos.tcInfDeclaracaoPrestacaoServico infOrig = orig.LoteRps.ListaRps[i].InfDeclaracaoPrestacaoServico;
                infDest.Rps = new nfse_isse.tcInfRps();
                nfse_isse.tcInfRps rpsDest = infDest.Rps;
                nfsetipos.tcInfRps rpsOrig = infOrig.Rps;

                // Competencia and, below, DataEmissao are copied whole; the serialized and signed
                // XML keeps only their first ten characters.
                infDest.Competencia = infOrig.Competencia;
                infDest.Servico = new nfse_isse.tcDadosServico();
                nfse_isse.tcDadosServico servicoDest = infDest.Servico;
                nfsetipos.tcDadosServico servicoOrig = infOrig.Servico;

                rpsDest.Id = rpsOrig.Id;
                rpsDest.IdentificacaoRps = new nfse_isse.tcIdentificacaoRps();
                rpsDest.IdentificacaoRps.Numero = rpsOrig.IdentificacaoRps.Numero;
                rpsDest.IdentificacaoRps.Serie = rpsOrig.IdentificacaoRps.Serie;
                rpsDest.IdentificacaoRps.Tipo = rpsOrig.IdentificacaoRps.Tipo;
                rpsDest.DataEmissao = rpsOrig.DataEmissao;
                rpsDest.Status = rpsOrig.Status;
                // No substitution data is sent: RpsSubstituido here and Intermediario at the end
                // of each RPS are set to null.
                rpsDest.RpsSubstituido = null;

                infDest.RegimeEspecialTributacaoSpecified = infOrig.RegimeEspecialTributacaoSpecified;
                infDest.RegimeEspecialTributacao = infOrig.RegimeEspecialTributacao;
                infDest.OptanteSimplesNacional = infOrig.OptanteSimplesNacional;
                infDest.IncentivoFiscal = infOrig.IncentivoFiscal;

                // Servico
                servicoDest.Valores = new nfse_isse.tcValoresDeclaracaoServico();
                nfse_isse.tcValoresDeclaracaoServico valoresDest = servicoDest.Valores;
                nfsetipos.tcValoresDeclaracaoServico valoresOrig = servicoOrig.Valores;

                valoresDest.ValorServicos = valoresOrig.ValorServicos;
                valoresDest.ValorDeducoes = valoresOrig.ValorDeducoes;
                valoresDest.ValorDeducoesSpecified = valoresOrig.ValorDeducoesSpecified;
                valoresDest.ValorPis = valoresOrig.ValorPis;
                valoresDest.ValorPisSpecified = valoresOrig.ValorPisSpecified;
                valoresDest.ValorCofins = valoresOrig.ValorCofins;
                valoresDest.ValorCofinsSpecified = valoresOrig.ValorCofinsSpecified;
                valoresDest.ValorInss = valoresOrig.ValorInss;
                valoresDest.ValorInssSpecified = valoresOrig.ValorInssSpecified;
                valoresDest.ValorIr = valoresOrig.ValorIr;
                valoresDest.ValorIrSpecified = valoresOrig.ValorIrSpecified;
                valoresDest.ValorCsll = valoresOrig.ValorCsll;
                valoresDest.ValorCsllSpecified = valoresOrig.ValorCsllSpecified;
                valoresDest.OutrasRetencoes = valoresOrig.OutrasRetencoes;
                valoresDest.OutrasRetencoesSpecified = valoresOrig.OutrasRetencoesSpecified;
                valoresDest.ValorIss = valoresOrig.ValorIss;
                valoresDest.ValorIssSpecified = valoresOrig.ValorIssSpecified;
                valoresDest.Aliquota = valoresOrig.Aliquota;
                valoresDest.AliquotaSpecified = valoresOrig.AliquotaSpecified;
                valoresDest.DescontoIncondicionado = valoresOrig.DescontoIncondicionado;
                valoresDest.DescontoIncondicionadoSpecified = valoresOrig.DescontoIncondicionadoSpecified;
                valoresDest.DescontoCondicionado = valoresOrig.DescontoCondicionado;
                valoresDest.DescontoCondicionadoSpecified = valoresOrig.DescontoCondicionadoSpecified;

                servicoDest.IssRetido = servicoOrig.IssRetido;
                servicoDest.ResponsavelRetencao = servicoOrig.ResponsavelRetencao;
                servicoDest.ItemListaServico = servicoOrig.ItemListaServico;
                servicoDest.CodigoCnaeSpecified = servicoOrig.CodigoCnaeSpecified;
                servicoDest.CodigoCnae = servicoOrig.CodigoCnae;
                servicoDest.CodigoTributacaoMunicipio = servicoOrig.CodigoTributacaoMunicipio;
                servicoDest.Discriminacao = servicoOrig.Discriminacao;
                servicoDest.CodigoMunicipio = servicoOrig.CodigoMunicipio;
                servicoDest.CodigoPais = servicoOrig.CodigoPais;
                servicoDest.ExigibilidadeISS = servicoOrig.ExigibilidadeISS;
                // MunicipioIncidencia is not copied from the source; it takes the service's
                // CodigoMunicipio and is marked specified, so the element is always written.
                servicoDest.MunicipioIncidencia = servicoOrig.CodigoMunicipio;
                servicoDest.MunicipioIncidenciaSpecified = true;
                servicoDest.NumeroProcesso = servicoOrig.NumeroProcesso;

                // Prestador is required: a null Prestador or CpfCnpj in the source throws here,
                // whereas Tomador and its parts are copied only when present.
                infDest.Prestador = new nfse_isse.tcIdentificacaoPrestador();
                infDest.Prestador.CpfCnpj = new nfse_isse.tcCpfCnpj();
                infDest.Prestador.CpfCnpj.ItemElementName = (infOrig.Prestador.CpfCnpj.ItemElementName == nfsetipos.ItemChoiceType.Cnpj) ? nfse_isse.ItemChoiceType.Cnpj : nfse_isse.ItemChoiceType.Cpf;
                infDest.Prestador.CpfCnpj.Item = infOrig.Prestador.CpfCnpj.Item;
                infDest.Prestador.InscricaoMunicipal = infOrig.Prestador.InscricaoMunicipal;

                if ((infOrig.Tomador != null))
                {
                    infDest.Tomador = new nfse_isse.tcDadosTomador();
                    nfse_isse.tcDadosTomador tomadorDest = infDest.Tomador;
                    nfsetipos.tcDadosTomador tomadorOrig = infOrig.Tomador;

                    // IdentificacaoTomador is created even when the source has no CpfCnpj, and
                    // then carries only InscricaoMunicipal.
                    if ((tomadorOrig.IdentificacaoTomador != null))
                    {
                        tomadorDest.IdentificacaoTomador = new nfse_isse.tcIdentificacaoTomador();
                        if ((tomadorOrig.IdentificacaoTomador.CpfCnpj != null))
                        {
                            tomadorDest.IdentificacaoTomador.CpfCnpj = new nfse_isse.tcCpfCnpj();
                            tomadorDest.IdentificacaoTomador.CpfCnpj.ItemElementName = (tomadorOrig.IdentificacaoTomador.CpfCnpj.ItemElementName == nfsetipos.ItemChoiceType.Cnpj) ? nfse_isse.ItemChoiceType.Cnpj : nfse_isse.ItemChoiceType.Cpf;
                            tomadorDest.IdentificacaoTomador.CpfCnpj.Item = tomadorOrig.IdentificacaoTomador.CpfCnpj.Item;
                        }
                        tomadorDest.IdentificacaoTomador.InscricaoMunicipal = tomadorOrig.IdentificacaoTomador.InscricaoMunicipal;
                    }
                    tomadorDest.RazaoSocial = tomadorOrig.RazaoSocial;
                    if ((tomadorOrig.Endereco != null))
                    {
                        tomadorDest.Endereco = new nfse_isse.tcEndereco();
                        tomadorDest.Endereco.Endereco = tomadorOrig.Endereco.Endereco;
                        tomadorDest.Endereco.Numero = tomadorOrig.Endereco.Numero;
                        tomadorDest.Endereco.Complemento = tomadorOrig.Endereco.Complemento;
                        tomadorDest.Endereco.Bairro = tomadorOrig.Endereco.Bairro;
                        tomadorDest.Endereco.CodigoMunicipioSpecified = tomadorOrig.Endereco.CodigoMunicipioSpecified;
                        tomadorDest.Endereco.CodigoMunicipio = tomadorOrig.Endereco.CodigoMunicipio;
                        tomadorDest.Endereco.Uf = tomadorOrig.Endereco.Uf;
                        tomadorDest.Endereco.CodigoPais = tomadorOrig.Endereco.CodigoPais;
                        tomadorDest.Endereco.CodigoPaisSpecified = tomadorOrig.Endereco.CodigoPaisSpecified;
                        tomadorDest.Endereco.Cep = tomadorOrig.Endereco.Cep;
                    }
                    if ((tomadorOrig.Contato != null))
                    {
                        tomadorDest.Contato = new nfse_isse.tcContato();
                        tomadorDest.Contato.Telefone = tomadorOrig.Contato.Telefone;
                        tomadorDest.Contato.Email = tomadorOrig.Contato.Email;
                    }
                }

                infDest.Intermediario = null;
            }

            return dest;
        }

        /// <summary>
        /// Chooses by the exact runtime type of Item: either message list gives Situacao 3, an
        /// NFS-e list gives Situacao 4 with only its first CompNfse converted. A null Item throws,
        /// and an Item of any other type returns an object with no Item and the default Situacao.
        /// </summary>
        public nfsetipos.ConsultarLoteRpsResposta ConverteConsultarLoteRpsResposta(nfse_isse.ConsultarLoteRpsResposta orig)
        {
            nfsetipos.ConsultarLoteRpsResposta dest = new nfsetipos.ConsultarLoteRpsResposta();

            if (orig.Item.GetType() == typeof(nfse_isse.ListaMensagemRetorno))
            {
                dest.Situacao = 3;
                dest.Item = new nfsetipos.ListaMensagemRetorno();
                ConverteListaMensagemRetorno((nfse_isse.ListaMensagemRetorno)orig.Item, (nfsetipos.ListaMensagemRetorno)dest.Item);
            }

            if (orig.Item.GetType() == typeof(nfse_isse.ListaMensagemRetornoLote))
            {
                dest.Situacao = 3;
                dest.Item = new nfsetipos.ListaMensagemRetornoLote();
                ConverteListaMensagemRetornoLote((nfse_isse.ListaMensagemRetornoLote)orig.Item, (nfsetipos.ListaMensagemRetornoLote)dest.Item);
            }

            if (orig.Item.GetType() == typeof(nfse_isse.ConsultarLoteRpsRespostaListaNfse))
            {
                dest.Situacao = 4;
                dest.Item = new nfsetipos.ConsultarLoteRpsRespostaListaNfse();

                nfsetipos.tcCompNfse[] listaNovo = new nfsetipos.tcCompNfse[1];
                listaNovo[0] = new nfsetipos.tcCompNfse();
                nfse_isse.ConsultarLoteRpsRespostaListaNfse listaOrig = (nfse_isse.ConsultarLoteRpsRespostaListaNfse)orig.Item;

                listaNovo[0].Nfse = new nfsetipos.tcNfse();
                // The version attribute is fixed at 2.00 here and in the range query converter,
                // while ConverteConsultarNfseRpsResposta leaves it unset.
                listaNovo[0].Nfse.versao = "2.00";
                listaNovo[0].Nfse.InfNfse = new nfsetipos.tcInfNfse();

                // CompNfse[0] requires at least one entry; an empty array throws
                // IndexOutOfRangeException.
                nfse_isse.tcInfNfse nfseOrig = listaOrig.CompNfse[0].Nfse.InfNfse;
                nfsetipos.tcInfNfse nfseDest = listaNovo[0].Nfse.InfNfse;

                ConverteNfse(nfseOrig, nfseDest);
                ((nfsetipos.ConsultarLoteRpsRespostaListaNfse)dest.Item).CompNfse = listaNovo;
            }

            return dest;
        }

        /// <summary>
        /// Copies one service InfNfse into the common shape for the batch, range and RPS query
        /// converters. The value, provider address, issuing body, declaration, service, provider
        /// and taker blocks are copied only when present, and NfseSubstituida, OutrasInformacoes,
        /// Intermediario and ConstrucaoCivil are set to null.
        /// </summary>
        private void ConverteNfse(nfse_isse.tcInfNfse nfseOrig, nfsetipos.tcInfNfse nfseDest)
        {
            nfseDest.Id = nfseOrig.Id;
            nfseDest.Numero = nfseOrig.Numero;
            nfseDest.CodigoVerificacao = nfseOrig.CodigoVerificacao;
            nfseDest.DataEmissao = nfseOrig.DataEmissao;
            nfseDest.NfseSubstituida = null;
            nfseDest.OutrasInformacoes = null;
            if (nfseOrig.ValoresNfse != null)
            {
                nfseDest.ValoresNfse = new nfsetipos.tcValoresNfse();
                nfseDest.ValoresNfse.BaseCalculo = nfseOrig.ValoresNfse.BaseCalculo;
                nfseDest.ValoresNfse.BaseCalculoSpecified = nfseOrig.ValoresNfse.BaseCalculoSpecified;
                nfseDest.ValoresNfse.Aliquota = nfseOrig.ValoresNfse.Aliquota;
                nfseDest.ValoresNfse.AliquotaSpecified = nfseOrig.ValoresNfse.AliquotaSpecified;
                nfseDest.ValoresNfse.ValorIss = nfseOrig.ValoresNfse.ValorIss;
                nfseDest.ValoresNfse.ValorIssSpecified = nfseOrig.ValoresNfse.ValorIssSpecified;
                nfseDest.ValoresNfse.ValorLiquidoNfse = nfseOrig.ValoresNfse.ValorLiquidoNfse;
            }
            nfseDest.ValorCredito = nfseOrig.ValorCredito;
            nfseDest.ValorCreditoSpecified = nfseOrig.ValorCreditoSpecified;
            if (nfseOrig.EnderecoPrestadorServico != null)
            {
                nfseDest.EnderecoPrestadorServico = new nfsetipos.tcEndereco();
                nfseDest.EnderecoPrestadorServico.Endereco = nfseOrig.EnderecoPrestadorServico.Endereco;
                nfseDest.EnderecoPrestadorServico.Numero = nfseOrig.EnderecoPrestadorServico.Numero;
                nfseDest.EnderecoPrestadorServico.Complemento = nfseOrig.EnderecoPrestadorServico.Complemento;
                nfseDest.EnderecoPrestadorServico.Bairro = nfseOrig.EnderecoPrestadorServico.Bairro;
                nfseDest.EnderecoPrestadorServico.CodigoMunicipioSpecified = nfseOrig.EnderecoPrestadorServico.CodigoMunicipioSpecified;
                nfseDest.EnderecoPrestadorServico.CodigoMunicipio = nfseOrig.EnderecoPrestadorServico.CodigoMunicipio;
                nfseDest.EnderecoPrestadorServico.Uf = nfseOrig.EnderecoPrestadorServico.Uf;
                nfseDest.EnderecoPrestadorServico.CodigoPais = nfseOrig.EnderecoPrestadorServico.CodigoPais;
                nfseDest.EnderecoPrestadorServico.CodigoPaisSpecified = nfseOrig.EnderecoPrestadorServico.CodigoPaisSpecified;
                nfseDest.EnderecoPrestadorServico.Cep = nfseOrig.EnderecoPrestadorServico.Cep;
            }
            if (nfseOrig.OrgaoGerador != null)
            {
                nfseDest.OrgaoGerador = new nfsetipos.tcIdentificacaoOrgaoGerador();
                nfseDest.OrgaoGerador.CodigoMunicipio = nfseOrig.OrgaoGerador.CodigoMunicipio;
                nfseDest.OrgaoGerador.Uf = nfseOrig.OrgaoGerador.Uf;
            }

            if (null != nfseOrig.DeclaracaoPrestacaoServico)
            {

                nfseDest.DeclaracaoPrestacaoServico = new nfsetipos.tcDeclaracaoPrestacaoServico();
                nfseDest.DeclaracaoPrestacaoServico.InfDeclaracaoPrestacaoServico = new nfsetipos.tcInfDeclaracaoPrestacaoServico();
                nfsetipos.tcInfDeclaracaoPrestacaoServico infDest = nfseDest.DeclaracaoPrestacaoServico.InfDeclaracaoPrestacaoServico;
                nfse_isse.tcInfDeclaracaoPrestacaoServico infOrig = nfseOrig.DeclaracaoPrestacaoServico.InfDeclaracaoPrestacaoServico;

                infDest.Rps = new nfsetipos.tcInfRps();
                infDest.Rps.IdentificacaoRps = new nfsetipos.tcIdentificacaoRps();
                // The declaration must carry Rps and IdentificacaoRps, or these reads throw;
                // Status is then set to 1 whatever the service sent.
                infDest.Rps.IdentificacaoRps.Numero = infOrig.Rps.IdentificacaoRps.Numero;
                infDest.Rps.IdentificacaoRps.Serie = infOrig.Rps.IdentificacaoRps.Serie;
                infDest.Rps.IdentificacaoRps.Tipo = infOrig.Rps.IdentificacaoRps.Tipo;
                infDest.Rps.DataEmissao = infOrig.Rps.DataEmissao;
                infDest.Rps.Status = 1;
                infDest.Rps.RpsSubstituido = null;
                infDest.Competencia = infOrig.Competencia;
                if (null != infOrig.Servico)
                {
                    infDest.Servico = new nfsetipos.tcDadosServico();
                    nfsetipos.tcDadosServico servicoDest = infDest.Servico;
                    nfse_isse.tcDadosServico servicoOrig = infOrig.Servico;

                    if (null != servicoOrig.Valores)
                    {
                        infDest.Servico.Valores = new nfsetipos.tcValoresDeclaracaoServico();
                        nfse_isse.tcValoresDeclaracaoServico valoresOrig = servicoOrig.Valores;
                        nfsetipos.tcValoresDeclaracaoServico valoresDest = servicoDest.Valores;

                        valoresDest.ValorServicos = valoresOrig.ValorServicos;
                        valoresDest.ValorDeducoesSpecified = valoresOrig.ValorDeducoesSpecified;
                        valoresDest.ValorDeducoes = valoresOrig.ValorDeducoes;
                        valoresDest.ValorPisSpecified = valoresOrig.ValorPisSpecified;
                        valoresDest.ValorPis = valoresOrig.ValorPis;
                        valoresDest.ValorCofinsSpecified = valoresOrig.ValorCofinsSpecified;
                        valoresDest.ValorCofins = valoresOrig.ValorCofins;
                        valoresDest.ValorInssSpecified = valoresOrig.ValorInssSpecified;
                        valoresDest.ValorInss = valoresOrig.ValorInss;
                        valoresDest.ValorIrSpecified = valoresOrig.ValorIrSpecified;
                        valoresDest.ValorIr = valoresOrig.ValorIr;
                        valoresDest.ValorCsllSpecified = valoresOrig.ValorCsllSpecified;
                        valoresDest.ValorCsll = valoresOrig.ValorCsll;
                        valoresDest.OutrasRetencoesSpecified = valoresOrig.OutrasRetencoesSpecified;
                        valoresDest.OutrasRetencoes = valoresOrig.OutrasRetencoes;
                        valoresDest.ValorIssSpecified = valoresOrig.ValorIssSpecified;
                        valoresDest.ValorIss = valoresOrig.ValorIss;
                        valoresDest.AliquotaSpecified = valoresOrig.AliquotaSpecified;
                        valoresDest.Aliquota = valoresOrig.Aliquota;
                        valoresDest.DescontoIncondicionadoSpecified = valoresOrig.DescontoIncondicionadoSpecified;
                        valoresDest.DescontoIncondicionado = valoresOrig.DescontoIncondicionado;
                        valoresDest.DescontoCondicionadoSpecified = valoresOrig.DescontoCondicionadoSpecified;
                        valoresDest.DescontoCondicionado = valoresOrig.DescontoCondicionado;
                    }
                    servicoDest.IssRetido = servicoOrig.IssRetido;
                    servicoDest.ResponsavelRetencaoSpecified = servicoOrig.ResponsavelRetencaoSpecified;
                    servicoDest.ResponsavelRetencao = servicoOrig.ResponsavelRetencao;
                    servicoDest.ItemListaServico = servicoOrig.ItemListaServico;
                    servicoDest.CodigoCnaeSpecified = servicoOrig.CodigoCnaeSpecified;
                    servicoDest.CodigoCnae = servicoOrig.CodigoCnae;
                    servicoDest.CodigoTributacaoMunicipio = servicoOrig.CodigoTributacaoMunicipio;
                    servicoDest.Discriminacao = servicoOrig.Discriminacao;
                    servicoDest.CodigoMunicipio = servicoOrig.CodigoMunicipio;
                    servicoDest.CodigoPais = servicoOrig.CodigoPais;
                    servicoDest.ExigibilidadeISS = servicoOrig.ExigibilidadeISS;
                    servicoDest.MunicipioIncidenciaSpecified = servicoOrig.MunicipioIncidenciaSpecified;
                    servicoDest.MunicipioIncidencia = servicoOrig.MunicipioIncidencia;
                    servicoDest.NumeroProcesso = servicoOrig.NumeroProcesso;
                }

                if ((null != infOrig.Prestador))
                {
                    infDest.Prestador = new nfsetipos.tcIdentificacaoPrestador();
                    infDest.Prestador.CpfCnpj = new nfsetipos.tcCpfCnpj();

                    // The provider document type is written as Cnpj without looking at the choice
                    // in the source.
                    infDest.Prestador.CpfCnpj.ItemElementName = nfsetipos.ItemChoiceType.Cnpj;

                    infDest.Prestador.CpfCnpj.Item = infOrig.Prestador.CpfCnpj.Item;
                    infDest.Prestador.InscricaoMunicipal = infOrig.Prestador.InscricaoMunicipal;
                }
                // A present Tomador must carry IdentificacaoTomador with CpfCnpj, or these reads
                // throw; Endereco and Contato are copied only when present.
                if ((null != infOrig.Tomador))
                {
                    infDest.Tomador = new nfsetipos.tcDadosTomador();
                    infDest.Tomador.IdentificacaoTomador = new nfsetipos.tcIdentificacaoTomador();
                    infDest.Tomador.IdentificacaoTomador.CpfCnpj = new nfsetipos.tcCpfCnpj();
                    infDest.Tomador.IdentificacaoTomador.CpfCnpj.ItemElementName = (infOrig.Tomador.IdentificacaoTomador.CpfCnpj.ItemElementName == nfse_isse.ItemChoiceType.Cnpj) ? nfsetipos.ItemChoiceType.Cnpj : nfsetipos.ItemChoiceType.Cpf;
                    infDest.Tomador.IdentificacaoTomador.CpfCnpj.Item = infOrig.Tomador.IdentificacaoTomador.CpfCnpj.Item;
                    infDest.Tomador.IdentificacaoTomador.InscricaoMunicipal = infOrig.Tomador.IdentificacaoTomador.InscricaoMunicipal;
                    infDest.Tomador.RazaoSocial = infOrig.Tomador.RazaoSocial;
                    if ((null != infOrig.Tomador.Endereco))
                    {
                        infDest.Tomador.Endereco = new nfsetipos.tcEndereco();
                        infDest.Tomador.Endereco.Endereco = infOrig.Tomador.Endereco.Endereco;
                        infDest.Tomador.Endereco.Numero = infOrig.Tomador.Endereco.Numero;
                        infDest.Tomador.Endereco.Complemento = infOrig.Tomador.Endereco.Complemento;
                        infDest.Tomador.Endereco.Bairro = infOrig.Tomador.Endereco.Bairro;
                        infDest.Tomador.Endereco.CodigoMunicipioSpecified = infOrig.Tomador.Endereco.CodigoMunicipioSpecified;
                        infDest.Tomador.Endereco.CodigoMunicipio = infOrig.Tomador.Endereco.CodigoMunicipio;
                        infDest.Tomador.Endereco.Uf = infOrig.Tomador.Endereco.Uf;
                        infDest.Tomador.Endereco.CodigoPaisSpecified = infOrig.Tomador.Endereco.CodigoPaisSpecified;
                        infDest.Tomador.Endereco.CodigoPais = infOrig.Tomador.Endereco.CodigoPais;
                        // Cep goes through ToString, so it reaches the common type as text
                        // whatever its type on the service side.
                        infDest.Tomador.Endereco.Cep = infOrig.Tomador.Endereco.Cep.ToString();
                    }
                    if ((null != infOrig.Tomador.Contato))
                    {
                        infDest.Tomador.Contato = new nfsetipos.tcContato();
                        infDest.Tomador.Contato.Email = infOrig.Tomador.Contato.Email;
                        infDest.Tomador.Contato.Telefone = infOrig.Tomador.Contato.Telefone;
                    }
                }
                infDest.Intermediario = null;
                infDest.ConstrucaoCivil = null;

                infDest.RegimeEspecialTributacaoSpecified = infOrig.RegimeEspecialTributacaoSpecified;
                infDest.RegimeEspecialTributacao = infOrig.RegimeEspecialTributacao;
                infDest.OptanteSimplesNacional = infOrig.OptanteSimplesNacional;
                infDest.IncentivoFiscal = infOrig.IncentivoFiscal;
            }
        }

        /// <summary>
        /// Copies Codigo and Mensagem of each lot message into a new array of the same length. An
        /// empty source array returns early and leaves dest.MensagemRetorno null, and a null source
        /// array throws on Length.
        /// </summary>
        private void ConverteListaMensagemRetornoLote(nfse_isse.ListaMensagemRetornoLote orig, nfsetipos.ListaMensagemRetornoLote dest)
        {
            if (orig.MensagemRetorno.Length == 0)
                return;

            int i;

            dest.MensagemRetorno = new nfsetipos.tcMensagemRetornoLote[orig.MensagemRetorno.Length];
            for (i = 0; i < orig.MensagemRetorno.Length; i++)
            {
                dest.MensagemRetorno[i] = new nfsetipos.tcMensagemRetornoLote();
                dest.MensagemRetorno[i].Codigo = orig.MensagemRetorno[i].Codigo;
                dest.MensagemRetorno[i].Mensagem = orig.MensagemRetorno[i].Mensagem;
            }
        }

        /// <summary>
        /// Same rule as the lot version, with Correcao copied as well.
        /// </summary>
        private void ConverteListaMensagemRetorno(nfse_isse.ListaMensagemRetorno orig, nfsetipos.ListaMensagemRetorno dest)
        {
            if (orig.MensagemRetorno.Length == 0)
                return;

            int i;

            dest.MensagemRetorno = new nfsetipos.tcMensagemRetorno[orig.MensagemRetorno.Length];
            for (i = 0; i < orig.MensagemRetorno.Length; i++)
            {
                dest.MensagemRetorno[i] = new nfsetipos.tcMensagemRetorno();
                dest.MensagemRetorno[i].Codigo = orig.MensagemRetorno[i].Codigo;
                dest.MensagemRetorno[i].Mensagem = orig.MensagemRetorno[i].Mensagem;
                dest.MensagemRetorno[i].Correcao = orig.MensagemRetorno[i].Correcao;
            }
        }

        /// <summary>
        /// Items and ItemsElementName are parallel arrays, where entry i of one names the element
        /// held at entry i of the other. Each known kind is copied to the same index, with a
        /// message list converted through ConverteListaMensagemRetorno; any other kind leaves a
        /// null pair at that index.
        /// </summary>
        private nfsetipos.EnviarLoteRpsResposta ConverteEnviarLoteRpsResposta(nfse_isse.EnviarLoteRpsResposta orig)
        {
            nfsetipos.EnviarLoteRpsResposta dest = new nfsetipos.EnviarLoteRpsResposta();

            dest.Items = new object[orig.Items.Length];
            dest.ItemsElementName = new nfsetipos.ItemsChoiceType3[orig.Items.Length];

            for (int i = 0; i < orig.Items.Length; i++)
            {
                if (orig.ItemsElementName[i] == nfse_isse.ItemsChoiceType3.NumeroLote)
                {
                    dest.ItemsElementName[i] = nfsetipos.ItemsChoiceType3.NumeroLote;
                    dest.Items[i] = orig.Items[i];
                }
                else if (orig.ItemsElementName[i] == nfse_isse.ItemsChoiceType3.DataRecebimento)
                {
                    dest.ItemsElementName[i] = nfsetipos.ItemsChoiceType3.DataRecebimento;
                    dest.Items[i] = orig.Items[i];
                }
                else if (orig.ItemsElementName[i] == nfse_isse.ItemsChoiceType3.Protocolo)
                {
                    dest.ItemsElementName[i] = nfsetipos.ItemsChoiceType3.Protocolo;
                    dest.Items[i] = orig.Items[i];
                }
                else if (orig.ItemsElementName[i] == nfse_isse.ItemsChoiceType3.ListaMensagemRetorno)
                {
                    dest.ItemsElementName[i] = nfsetipos.ItemsChoiceType3.ListaMensagemRetorno;
                    dest.Items[i] = new nfsetipos.ListaMensagemRetorno();
                    ConverteListaMensagemRetorno((nfse_isse.ListaMensagemRetorno)orig.Items[i], (nfsetipos.ListaMensagemRetorno)dest.Items[i]);
                }
            }

            return dest;
        }

        //ConsultarLoteRpsEnvio
        public nfse_isse.ConsultarLoteRpsEnvio ConverteConsultarLoteRpsEnvio(nfsetipos.ConsultarLoteRpsEnvio orig)
        {
            // Copies the provider identification and Protocolo unchanged, with the same Cnpj or
            // Cpf rule as the other request converters.
            nfse_isse.ConsultarLoteRpsEnvio dest = new nfse_isse.ConsultarLoteRpsEnvio();
            dest.Prestador = new nfse_isse.tcIdentificacaoPrestador();
            dest.Prestador.CpfCnpj = new nfse_isse.tcCpfCnpj();
            dest.Prestador.CpfCnpj.ItemElementName = (orig.Prestador.CpfCnpj.ItemElementName == nfsetipos.ItemChoiceType.Cnpj) ? nfse_isse.ItemChoiceType.Cnpj : nfse_isse.ItemChoiceType.Cpf;
            dest.Prestador.CpfCnpj.Item = orig.Prestador.CpfCnpj.Item;
            dest.Prestador.InscricaoMunicipal = orig.Prestador.InscricaoMunicipal;
            dest.Protocolo = orig.Protocolo;
            return dest;
        }

        // CancelarNfse
        public nfse_isse.CancelarNfseEnvio ConverteCancelarNfseEnvio(nfsetipos.CancelarNfseEnvio orig)
        {
            nfse_isse.CancelarNfseEnvio dest = new nfse_isse.CancelarNfseEnvio();
            dest.Pedido = new nfse_isse.tcPedidoCancelamento();
            dest.Pedido.InfPedidoCancelamento = new nfse_isse.tcInfPedidoCancelamento();
            dest.Pedido.InfPedidoCancelamento.Id = orig.Pedido.InfPedidoCancelamento.Id;
            dest.Pedido.InfPedidoCancelamento.IdentificacaoNfse = new nfse_isse.tcIdentificacaoNfse();
            dest.Pedido.InfPedidoCancelamento.IdentificacaoNfse.CpfCnpj = new nfse_isse.tcCpfCnpj();
            dest.Pedido.InfPedidoCancelamento.IdentificacaoNfse.CpfCnpj.ItemElementName = (orig.Pedido.InfPedidoCancelamento.IdentificacaoNfse.CpfCnpj.ItemElementName == nfsetipos.ItemChoiceType.Cnpj) ? nfse_isse.ItemChoiceType.Cnpj : nfse_isse.ItemChoiceType.Cpf;
            dest.Pedido.InfPedidoCancelamento.IdentificacaoNfse.CpfCnpj.Item = orig.Pedido.InfPedidoCancelamento.IdentificacaoNfse.CpfCnpj.Item;
            dest.Pedido.InfPedidoCancelamento.IdentificacaoNfse.InscricaoMunicipal = orig.Pedido.InfPedidoCancelamento.IdentificacaoNfse.InscricaoMunicipal;


            // A number longer than eleven characters after trimming loses its first four
            // characters: "123456789012" (12) becomes "56789012", while "12345678901" (11) is sent
            // as it is. The length test uses the trimmed value but Substring works on the
            // untrimmed one, so leading spaces count among the four removed characters.
            var nfse = (orig.Pedido.InfPedidoCancelamento.IdentificacaoNfse.Numero.Trim().Length > 11) ? orig.Pedido.InfPedidoCancelamento.IdentificacaoNfse.Numero.Substring(4) : orig.Pedido.InfPedidoCancelamento.IdentificacaoNfse.Numero;
            dest.Pedido.InfPedidoCancelamento.IdentificacaoNfse.Numero = nfse;
            dest.Pedido.InfPedidoCancelamento.IdentificacaoNfse.CodigoMunicipio = orig.Pedido.InfPedidoCancelamento.IdentificacaoNfse.CodigoMunicipio;
            dest.Pedido.InfPedidoCancelamento.CodigoCancelamento = orig.Pedido.InfPedidoCancelamento.CodigoCancelamento;
            dest.Pedido.InfPedidoCancelamento.CodigoCancelamentoSpecified = orig.Pedido.InfPedidoCancelamento.CodigoCancelamentoSpecified;
            return dest;
        }

        /// <summary>
        /// Error lists keep all their messages, while a success keeps only the first
        /// NfseCancelamento; an empty or null cancellation list returns an object with no Item.
        /// </summary>
        public nfsetipos.CancelarNfseResposta ConverteCancelarNfseResposta(nfse_isse.CancelarNfseResposta orig)
        {
            nfsetipos.CancelarNfseResposta dest = new nfsetipos.CancelarNfseResposta();
            if (orig.Item.GetType() == typeof(nfse_isse.ListaMensagemRetorno)) //Objeto retorno/erro
            {
                dest.Item = new nfsetipos.ListaMensagemRetorno();
                ConverteListaMensagemRetorno((nfse_isse.ListaMensagemRetorno)orig.Item, (nfsetipos.ListaMensagemRetorno)dest.Item);
            }
            if (orig.Item.GetType() == typeof(nfse_isse.RetCancelamento)) //Objeto sucesso
            {
                nfse_isse.RetCancelamento oIsse = (nfse_isse.RetCancelamento)orig.Item;

                if (oIsse.NfseCancelamento == null || oIsse.NfseCancelamento.Length == 0)
                    return dest;

                nfsetipos.RetCancelamento objeto = new nfsetipos.RetCancelamento();
                objeto.NfseCancelamento = new nfsetipos.tcCancelamentoNfse[1];
                objeto.NfseCancelamento[0] = new nfsetipos.tcCancelamentoNfse();
                objeto.NfseCancelamento[0].versao = "2.00";
                nfsetipos.tcConfirmacaoCancelamento des = new nfsetipos.tcConfirmacaoCancelamento();

                nfse_isse.tcCancelamentoNfse IsseNfseCancelamento = oIsse.NfseCancelamento[0];
                // Confirmacao and its Pedido must be present in that first entry, or the reads
                // below throw.
                nfse_isse.tcConfirmacaoCancelamento IsseConfirmacao = IsseNfseCancelamento.Confirmacao;
                des.Pedido = new nfsetipos.tcPedidoCancelamento();
                des.Pedido.InfPedidoCancelamento = new nfsetipos.tcInfPedidoCancelamento();
                des.Pedido.InfPedidoCancelamento.Id = IsseConfirmacao.Pedido.InfPedidoCancelamento.Id;
                des.Pedido.InfPedidoCancelamento.CodigoCancelamento = IsseConfirmacao.Pedido.InfPedidoCancelamento.CodigoCancelamento;
                // CodigoCancelamentoSpecified is forced to true, so the code is serialized even
                // when the service omitted it, and the document type is written as Cnpj whatever
                // the source held.
                des.Pedido.InfPedidoCancelamento.CodigoCancelamentoSpecified = true;
                des.Pedido.InfPedidoCancelamento.IdentificacaoNfse = new nfsetipos.tcIdentificacaoNfse();
                des.Pedido.InfPedidoCancelamento.IdentificacaoNfse.CpfCnpj = new nfsetipos.tcCpfCnpj();
                des.Pedido.InfPedidoCancelamento.IdentificacaoNfse.CpfCnpj.ItemElementName = nfsetipos.ItemChoiceType.Cnpj;
                des.Pedido.InfPedidoCancelamento.IdentificacaoNfse.CpfCnpj.Item = IsseConfirmacao.Pedido.InfPedidoCancelamento.IdentificacaoNfse.CpfCnpj.Item;
                des.Pedido.InfPedidoCancelamento.IdentificacaoNfse.InscricaoMunicipal = IsseConfirmacao.Pedido.InfPedidoCancelamento.IdentificacaoNfse.InscricaoMunicipal;
                des.Pedido.InfPedidoCancelamento.IdentificacaoNfse.CodigoMunicipio = IsseConfirmacao.Pedido.InfPedidoCancelamento.IdentificacaoNfse.CodigoMunicipio;
                des.Pedido.InfPedidoCancelamento.IdentificacaoNfse.Numero = IsseConfirmacao.Pedido.InfPedidoCancelamento.IdentificacaoNfse.Numero;
                des.DataHora = IsseConfirmacao.DataHora;

                objeto.NfseCancelamento[0].Confirmacao = des;
                dest.Item = objeto;
            }
            return dest;
        }

        /// <summary>
        /// Builds a range query for one NFS-e from the common request, keeping the provider and
        /// page.
        /// </summary>
        public nfse_isse.ConsultarNfseFaixaEnvio ConverteConsultarNfseEnvio(nfsetipos.ConsultarNfseFaixaEnvio orig)
        {
            nfse_isse.ConsultarNfseFaixaEnvio dest = new nfse_isse.ConsultarNfseFaixaEnvio();
            dest.Prestador = new nfse_isse.tcIdentificacaoPrestador();
            dest.Prestador.CpfCnpj = new nfse_isse.tcCpfCnpj();
            dest.Prestador.CpfCnpj.ItemElementName = (orig.Prestador.CpfCnpj.ItemElementName == nfsetipos.ItemChoiceType.Cnpj) ? nfse_isse.ItemChoiceType.Cnpj : nfse_isse.ItemChoiceType.Cpf;
            dest.Prestador.CpfCnpj.Item = orig.Prestador.CpfCnpj.Item;
            dest.Prestador.InscricaoMunicipal = orig.Prestador.InscricaoMunicipal;
            dest.Faixa = new nfse_isse.ConsultarNfseFaixaEnvioFaixa();

            // Applies the same length rule as the cancel converter to NumeroNfseInicial and uses
            // the result as both ends of the range; for example "123456789012" gives the range
            // 56789012 to 56789012. NumeroNfseFinal from the source is not read.
            var nfse = (orig.Faixa.NumeroNfseInicial.Trim().Length > 11) ? orig.Faixa.NumeroNfseInicial.Substring(4) : orig.Faixa.NumeroNfseInicial;
            dest.Faixa.NumeroNfseInicial = nfse;
            dest.Faixa.NumeroNfseFinal = nfse;
            dest.Pagina = orig.Pagina;
            return dest;
        }

        /// <summary>
        /// Same shape as the batch query converter: messages are copied, an NFS-e list is reduced
        /// to its first CompNfse, and a null Item throws.
        /// </summary>
        public nfsetipos.ConsultarNfseFaixaResposta ConverteConsultarNfseResposta(nfse_isse.ConsultarNfseFaixaResposta orig)
        {
            nfsetipos.ConsultarNfseFaixaResposta dest = new nfsetipos.ConsultarNfseFaixaResposta();
            if (orig.Item.GetType() == typeof(nfse_isse.ListaMensagemRetorno)) //Objeto retorno/erro
            {
                dest.Item = new nfsetipos.ListaMensagemRetorno();
                ConverteListaMensagemRetorno((nfse_isse.ListaMensagemRetorno)orig.Item, (nfsetipos.ListaMensagemRetorno)dest.Item);
            }
            if (orig.Item.GetType() == typeof(nfse_isse.ConsultarNfseFaixaRespostaListaNfse)) //Objeto Sucesso
            {
                dest.Item = new nfsetipos.ConsultarNfseFaixaRespostaListaNfse();

                // A one-element array, so any further CompNfse entries in the service list are
                // dropped.
                nfsetipos.tcCompNfse[] listaNovo = new nfsetipos.tcCompNfse[1];
                listaNovo[0] = new nfsetipos.tcCompNfse();
                nfse_isse.ConsultarNfseFaixaRespostaListaNfse listaOrig = (nfse_isse.ConsultarNfseFaixaRespostaListaNfse)orig.Item;

                listaNovo[0].Nfse = new nfsetipos.tcNfse();
                listaNovo[0].Nfse.versao = "2.00";
                listaNovo[0].Nfse.InfNfse = new nfsetipos.tcInfNfse();

                nfse_isse.tcInfNfse nfseOrig = listaOrig.CompNfse[0].Nfse.InfNfse;
                nfsetipos.tcInfNfse nfseDest = listaNovo[0].Nfse.InfNfse;

                ConverteNfse(nfseOrig, nfseDest);

                ((nfsetipos.ConsultarNfseFaixaRespostaListaNfse)dest.Item).CompNfse = listaNovo;
            }
            return dest;
        }

        /// <summary>
        /// Copies the provider and the RPS number, series and type unchanged; no length rule is
        /// applied to the RPS number.
        /// </summary>
        public nfse_isse.ConsultarNfseRpsEnvio ConverteConsultarNfseRpsEnvio(nfsetipos.ConsultarNfseRpsEnvio orig)
        {
            nfse_isse.ConsultarNfseRpsEnvio dest = new nfse_isse.ConsultarNfseRpsEnvio();
            dest.Prestador = new nfse_isse.tcIdentificacaoPrestador();
            dest.Prestador.CpfCnpj = new nfse_isse.tcCpfCnpj();
            dest.Prestador.CpfCnpj.ItemElementName = (orig.Prestador.CpfCnpj.ItemElementName == nfsetipos.ItemChoiceType.Cnpj) ? nfse_isse.ItemChoiceType.Cnpj : nfse_isse.ItemChoiceType.Cpf;
            dest.Prestador.CpfCnpj.Item = orig.Prestador.CpfCnpj.Item;
            dest.Prestador.InscricaoMunicipal = orig.Prestador.InscricaoMunicipal;
            dest.IdentificacaoRps = new nfse_isse.tcIdentificacaoRps();
            dest.IdentificacaoRps.Numero = orig.IdentificacaoRps.Numero;
            dest.IdentificacaoRps.Serie = orig.IdentificacaoRps.Serie;
            dest.IdentificacaoRps.Tipo = orig.IdentificacaoRps.Tipo;
            return dest;
        }

        /// <summary>
        /// Here a success Item is a single tcCompNfse, converted through ConverteNfse into a new
        /// common tcCompNfse; a null Item throws on GetType.
        /// </summary>
        public nfsetipos.ConsultarNfseRpsResposta ConverteConsultarNfseRpsResposta(nfse_isse.ConsultarNfseRpsResposta orig)
        {
            nfsetipos.ConsultarNfseRpsResposta dest = new nfsetipos.ConsultarNfseRpsResposta();
            if (orig.Item.GetType() == typeof(nfse_isse.ListaMensagemRetorno)) //Objeto retorno/erro
            {
                dest.Item = new nfsetipos.ListaMensagemRetorno();
                ConverteListaMensagemRetorno((nfse_isse.ListaMensagemRetorno)orig.Item, (nfsetipos.ListaMensagemRetorno)dest.Item);
            }
            if (orig.Item.GetType() == typeof(nfse_isse.tcCompNfse)) //Objeto Sucesso
            {
                nfsetipos.tcCompNfse nfseConvertida = new nfsetipos.tcCompNfse();
                nfseConvertida.Nfse = new nfsetipos.tcNfse();
                nfseConvertida.Nfse.InfNfse = new nfsetipos.tcInfNfse();
                nfse_isse.tcInfNfse nfseOrig = ((nfse_isse.tcCompNfse)orig.Item).Nfse.InfNfse;
                nfsetipos.tcInfNfse nfseDest = nfseConvertida.Nfse.InfNfse;
                ConverteNfse(nfseOrig, nfseDest);
                dest.Item = nfseConvertida;
            }
            return dest;
        }

        //funcoes utilizadas para converter as XML de resposta
        private string retiraQuebraLinha(string str)
        {
            // Splitting on '\n' alone leaves any '\r' in place, and every piece is followed by a
            // space, so "a\r\nb" becomes "a\r b " and the result always ends with a space.
            string[] linhas = str.Split('\n');
            string resultado = "";
            foreach (string linha in linhas)
            {
                resultado = resultado + linha + " ";
            }
            return resultado;

        }

        /// <summary>
        /// Posts one operation as a SOAP 1.1 request through HttpWebRequest and returns the raw
        /// response body as text. The payload travels inside a CDATA section of an xml string
        /// parameter, and the naoEnviaProtocolo setting is checked first, with the same rule as in
        /// the proxy methods.
        /// </summary>
        private String Transmite(string url, X509Certificate2 certificado, string operacao, string xml, string cnpj)
        {
            string naoEnviaProtocolo = FunGenericas.BuscaComplementosConfigurador(cnpj, "naoEnviaProtocolo".Trim().ToLower());
            if (!naoEnviaProtocolo.Equals("sim"))
            {
                ServicePointManager.Expect100Continue = false;
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            }

            // The operation name becomes the body element under the v2 prefix, so the operacao
            // argument must match a method name the service accepts.
            string soap =
                "<soapenv:Envelope xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns:soapenv=\"http://schemas.xmlsoap.org/soap/envelope/\" xmlns:v2=\"https://nfse-ws.hom-ecity.maringa.pr.gov.br/v2.01\">" +
                "<soapenv:Header/><soapenv:Body><v2:" + operacao + " soapenv:encodingStyle=\"http://schemas.xmlsoap.org/soap/encoding/\">" +
                "<xml xsi:type=\"xsd:string\"><![CDATA[" + xml + "]]></xml>" +
                "</v2:" + operacao + "></soapenv:Body></soapenv:Envelope>";

            Log.WriteLine("Soap: " + soap);

            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            // The URL is lowercased before the test, so a scheme in any letter case attaches the
            // client certificate. No validation callback is installed here, so whichever one a
            // proxy method set earlier in the process, if any, is in force.
            if (url.ToLower().StartsWith("https"))
            {
                request.ClientCertificates.Add(certificado);
            }
            request.Method = "POST";
            request.ContentType = " text/xml;charset=UTF-8";

            // SOAPAction is the service namespace, a '#' and the operation name, so a batch send
            // ends the header value in "#EnviarLoteRpsSincrono".
            string acao = "https://nfse-ws.ecity.maringa.pr.gov.br/v2.01" + "#" + operacao;
            request.Headers.Add("SOAPAction", acao);

            UTF8Encoding encoding = new UTF8Encoding();
            byte[] bytes = encoding.GetBytes(soap);
            // ContentLength is the UTF-8 byte count rather than the string length, because
            // accented characters take more than one byte and a character count would cut the body
            // short.
            request.ContentLength = bytes.Length;
            Stream newStream = request.GetRequestStream();
            newStream.Write(bytes, 0, bytes.Length);
            newStream.Close();

            // GetResponse throws WebException on HTTP error statuses. That exception leaves
            // BeltaroEnviarLoteRps uncaught, because the call there is outside its try block.
            WebResponse resposta = request.GetResponse();
            StreamReader reader = new System.IO.StreamReader(resposta.GetResponseStream());
            // The whole body is read as text; StreamReader decodes it as UTF-8 unless a byte order
            // mark says otherwise, whatever charset the response header declares.
            string returndata = reader.ReadToEnd();
            reader.Close();

            return returndata;
        }
    }
}
