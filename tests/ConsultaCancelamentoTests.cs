/*
 * Tests cancelling and querying NFS-e against a server that already holds one converted batch,
 * sent in the constructor. Each helper reads a sample request, optionally overrides one field,
 * calls the plugin and parses the response returned through the ref argument.
 */
using System.Xml;
using nfsecomum;
using Xunit;

namespace tests
{
    public class ConsultaCancelamentoTests : ComServidor
    {
        /// <summary>
        /// The response to this send is discarded; it only has to create NFS-e 1 from RPS 101 so
        /// the tests have something to cancel or query.
        /// </summary>
        public ConsultaCancelamentoTests()
        {
            string resposta = null;
            plugin.BeltaroEnviarLoteRps(Lote(), url, certificado, ref resposta);
        }

        private XmlDocument Cancela()
        {
            string resposta = null;
            plugin.BeltaroCancelarNfse(new BeltaroCancelarNfseEnvio { CancelarNfseEnvio = Le<nfsetipos.CancelarNfseEnvio>("cancelar.xml") }, url, certificado, ref resposta);
            return Xml(resposta);
        }

        private XmlDocument ConsultaNfse(string numero)
        {
            string resposta = null;
            BeltaroConsultarNfseEnvio envio = new BeltaroConsultarNfseEnvio { ConsultarNfseFaixaEnvio = Le<nfsetipos.ConsultarNfseFaixaEnvio>("consultarnfse.xml") };
            envio.ConsultarNfseFaixaEnvio.Faixa.NumeroNfseInicial = numero;
            plugin.BeltaroConsultarNfse(envio, url, certificado, ref resposta);
            return Xml(resposta);
        }

        private XmlDocument ConsultaRps(string numero)
        {
            string resposta = null;
            BeltaroConsultarNfseRpsEnvio envio = new BeltaroConsultarNfseRpsEnvio { ConsultarNfseRpsEnvio = Le<nfsetipos.ConsultarNfseRpsEnvio>("consultarnfserps.xml") };
            envio.ConsultarNfseRpsEnvio.IdentificacaoRps.Numero = numero;
            plugin.BeltaroConsultarNfseRps(envio, url, certificado, ref resposta);
            return Xml(resposta);
        }

        [Fact]
        public void CancelaNfseUmaVezSo()
        {
            // First cancel of NFS-e 1 is confirmed with its number and a timestamp.
            XmlDocument cancelamento = Cancela();
            Assert.Equal(1, long.Parse(Texto(cancelamento, "Numero")));
            Assert.NotEmpty(Texto(cancelamento, "DataHora"));

            // The same request again returns error E05 and no Confirmacao element.
            XmlDocument outra = Cancela();
            Assert.Equal("E05", Texto(outra, "Codigo"));
            Assert.Empty(outra.GetElementsByTagName("Confirmacao", "*"));
        }

        [Fact]
        public void ConsultaNfsePeloNumeroLongoDoIntegrador()
        {
            // Numero appears more than once: index 0 is the NFS-e number and index 2 is the RPS
            // number 101. Aliquota and ValorIss are checked at their second occurrence.
            XmlDocument nfse = ConsultaNfse("202600000001");
            Assert.Equal("1", Texto(nfse, "Numero"));
            Assert.Equal("101", Texto(nfse, "Numero", 2));
            Assert.Equal("2.50", Texto(nfse, "Aliquota", 1));
            Assert.Equal("25.00", Texto(nfse, "ValorIss", 1));
            Assert.Equal("6.50", Texto(nfse, "ValorPis"));

            // An NFS-e number that the server does not hold yields error E06.
            Assert.Equal("E06", Texto(ConsultaNfse("202600000099"), "Codigo"));
        }

        [Fact]
        public void ConsultaNfsePeloRpsDevolveANotaDoLote()
        {
            string resposta = null;
            BeltaroConsultarLoteRpsEnvio lote = new BeltaroConsultarLoteRpsEnvio { ConsultarLoteRpsEnvio = Le<nfsetipos.ConsultarLoteRpsEnvio>("consultarlote.xml") };
            // The batch query only supplies the verification code for comparison, so the lookup by
            // RPS must return the same note.
            plugin.BeltaroConsultarLoteRps(lote, url, certificado, ref resposta);

            XmlDocument nfse = ConsultaRps("101");
            Assert.Equal("1", Texto(nfse, "Numero"));
            Assert.Equal(Texto(Xml(resposta), "CodigoVerificacao"), Texto(nfse, "CodigoVerificacao"));

            // An RPS number that was never sent yields E07.
            Assert.Equal("E07", Texto(ConsultaRps("999"), "Codigo"));
        }

        [Fact]
        public void PedidoForaDoSchemaFalhaAntesDoEnvio()
        {
            // An empty RPS number makes the plugin throw XmlException, so no error code comes back
            // as a response.
            Assert.Throws<XmlException>(() => ConsultaRps(""));
        }
    }
}
