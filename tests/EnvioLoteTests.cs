/*
 * Tests batch sending, both normal and synchronous, and the batch query by protocol. Every test
 * starts with an empty server, so the first batch always gets protocol 15. A repeated RPS, a
 * missing certificate and an unknown protocol each come back as error codes in the response rather
 * than as exceptions.
 */
using System;
using System.Xml;
using nfsecomum;
using Xunit;

namespace tests
{
    public class EnvioLoteTests : ComServidor
    {
        /// <summary>
        /// Reuses the sample batch query and only replaces the protocol.
        /// </summary>
        private string Consulta(string protocolo)
        {
            string resposta = null;
            BeltaroConsultarLoteRpsEnvio envio = new BeltaroConsultarLoteRpsEnvio { ConsultarLoteRpsEnvio = Le<nfsetipos.ConsultarLoteRpsEnvio>("consultarlote.xml") };
            envio.ConsultarLoteRpsEnvio.Protocolo = protocolo;
            plugin.BeltaroConsultarLoteRps(envio, url, certificado, ref resposta);
            return resposta;
        }

        [Fact]
        public void EnviaLoteEConsultaPeloProtocolo()
        {
            string resposta = null;
            // A synchronous send that fails before it is sent must not turn the next batch synchronous.
            BeltaroEnviarLoteRpsEnvio quebrado = Lote();
            // A quantity of 3 makes the request inconsistent, so the synchronous call throws.
            quebrado.EnviarLoteRpsEnvio.LoteRps.QuantidadeRps = 3;
            Assert.ThrowsAny<Exception>(() => plugin.BeltaroEnviarLoteRpsSincrono(quebrado, url, certificado, 1, 0, ref resposta));

            plugin.BeltaroEnviarLoteRps(Lote(), url, certificado, ref resposta);
            XmlDocument envio = Xml(resposta);
            // Normal sending answers with the batch number and protocol 15 before the batch is
            // processed.
            Assert.Equal("15", Texto(envio, "NumeroLote"));
            Assert.Equal("15", Texto(envio, "Protocolo"));

            XmlDocument consulta = Xml(Consulta("15"));
            // Situacao 4 is returned with the generated NFS-e: number 1, a nine-character
            // uppercase hex verification code, and RPS 101 series A type 1.
            Assert.Equal("4", Texto(consulta, "Situacao"));
            Assert.Equal("1", Texto(consulta, "Numero"));
            Assert.Matches("^[0-9A-F]{9}$", Texto(consulta, "CodigoVerificacao"));
            Assert.Equal("101", Texto(consulta, "Numero", 1));
            Assert.Equal("A", Texto(consulta, "Serie"));
            Assert.Equal("1", Texto(consulta, "Tipo"));
        }

        [Fact]
        public void EnviaLoteSincronoDevolveNumeroEDataDaNfse()
        {
            string resposta = null;
            plugin.BeltaroEnviarLoteRpsSincrono(Lote(), url, certificado, 1, 0, ref resposta);
            XmlDocument envio = Xml(resposta);
            Assert.Equal("EnviarLoteRpsResposta", envio.DocumentElement.LocalName);
            // The synchronous reply keeps the root of the normal reply and returns NumeroLote 1
            // with a receipt time from the last minute.
            Assert.Equal("1", Texto(envio, "NumeroLote"));
            Assert.InRange(DateTime.Parse(Texto(envio, "DataRecebimento")), DateTime.Now.AddMinutes(-1), DateTime.Now);
            Assert.Equal("15", Texto(envio, "Protocolo"));
        }

        [Fact]
        public void RpsJaConvertidoVoltaComoErroNosDoisCaminhos()
        {
            string resposta = null;
            plugin.BeltaroEnviarLoteRps(Lote(), url, certificado, ref resposta);
            // Only the second send of the same RPS is rejected, with E10 and a message naming the
            // NFS-e it became.
            plugin.BeltaroEnviarLoteRps(Lote(), url, certificado, ref resposta);
            XmlDocument normal = Xml(resposta);
            Assert.Equal("E10", Texto(normal, "Codigo"));
            Assert.Contains("RPS 101/A/1 ja convertido em NFS-e 1", Texto(normal, "Mensagem"));

            plugin.BeltaroEnviarLoteRpsSincrono(Lote(), url, certificado, 1, 0, ref resposta);
            XmlDocument sincrono = Xml(resposta);
            Assert.Equal("E10", Texto(sincrono, "Codigo"));
            // The synchronous path reports the same E10 and carries no NumeroLote.
            Assert.Empty(sincrono.GetElementsByTagName("NumeroLote", "*"));
        }

        [Fact]
        public void LoteSemCertificadoSaiSemAssinaturaEVoltaRecusado()
        {
            string resposta = null;
            // With a null certificate the batch goes out unsigned and the server answers E01.
            plugin.BeltaroEnviarLoteRps(Lote(), url, null, ref resposta);
            Assert.Equal("E01", Texto(Xml(resposta), "Codigo"));
        }

        [Fact]
        public void ConsultaDeLoteNuncaEnviadoDevolveE98()
        {
            XmlDocument consulta = Xml(Consulta("424242"));
            // An unknown protocol gives Situacao 3 together with error E98.
            Assert.Equal("3", Texto(consulta, "Situacao"));
            Assert.Equal("E98", Texto(consulta, "Codigo"));
        }
    }
}
