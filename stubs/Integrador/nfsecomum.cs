// Stand-in for the NFS-e integrator's plug-in contract (namespace nfsecomum), which can't be had:
// the interface the host loads a plug-in through and the envelopes it hands each request in.
using System.Security.Cryptography.X509Certificates;

namespace nfsecomum
{
    public interface IPluginSolucao
    {
        void Versao(ref string versao);
        void RetornaURLs(ref string producao, ref string homologacao);
        void BeltaroEnviarLoteRps(BeltaroEnviarLoteRpsEnvio envio, string url, X509Certificate2 certificado, ref string resposta);
        void BeltaroEnviarLoteRpsSincrono(BeltaroEnviarLoteRpsEnvio envio, string url, X509Certificate2 certificado, int tentativas, int intervalo, ref string resposta);
        void BeltaroConsultarLoteRps(BeltaroConsultarLoteRpsEnvio envio, string url, X509Certificate2 certificado, ref string resposta);
        void BeltaroCancelarNfse(BeltaroCancelarNfseEnvio envio, string url, X509Certificate2 certificado, ref string resposta);
        void BeltaroConsultarNfse(BeltaroConsultarNfseEnvio envio, string url, X509Certificate2 certificado, ref string resposta);
        void BeltaroConsultarNfseRps(BeltaroConsultarNfseRpsEnvio envio, string url, X509Certificate2 certificado, ref string resposta);
    }

    public class BeltaroEnviarLoteRpsEnvio { public nfsetipos.EnviarLoteRpsEnvio EnviarLoteRpsEnvio { get; set; } }
    public class BeltaroConsultarLoteRpsEnvio { public nfsetipos.ConsultarLoteRpsEnvio ConsultarLoteRpsEnvio { get; set; } }
    public class BeltaroCancelarNfseEnvio { public nfsetipos.CancelarNfseEnvio CancelarNfseEnvio { get; set; } }
    public class BeltaroConsultarNfseEnvio { public nfsetipos.ConsultarNfseFaixaEnvio ConsultarNfseFaixaEnvio { get; set; } }
    public class BeltaroConsultarNfseRpsEnvio { public nfsetipos.ConsultarNfseRpsEnvio ConsultarNfseRpsEnvio { get; set; } }
}
