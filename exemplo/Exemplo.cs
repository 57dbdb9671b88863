// The host's part and no more: reads a standard request XML, wraps it in its envelope, calls
// plugin_isse through IPluginSolucao and prints the reply.
using System;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Xml.Serialization;
using nfsecomum;
using nfsetipos;

namespace exemplo
{
    public static class Exemplo
    {
        /// <summary>
        /// Returns 0 after the operation runs, 2 when no argument or an unknown operation is given,
        /// and 1 for any exception. args[0] names the operation, args[1] the request XML file,
        /// args[2] the URL, and args[3] and args[4] the certificate file and its password.
        /// </summary>
        public static int Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.Error.WriteLine("uso: Exemplo.exe versao|urls|enviar|enviarsincrono|consultarlote|cancelar|consultarnfse|consultarnfserps [ARQUIVO URL [CERTIFICADO SENHA]]");
                return 2;
            }
            try
            {
                IPluginSolucao plugin = new plugins.plugin_isse();
                string resposta = null, homologacao = null;
                // Each optional argument is used only when everything before it is given. With
                // fewer than three arguments the URL stays null. With a certificate path but no
                // password (four arguments) the certificate stays null too.
                string url = args.Length > 2 ? args[2] : null;
                X509Certificate2 certificado = args.Length > 4 ? new X509Certificate2(args[3], args[4]) : null;
                switch (args[0])
                {
                    case "versao":
                        plugin.Versao(ref resposta);
                        break;
                    case "urls":
                        plugin.RetornaURLs(ref resposta, ref homologacao);
                        // Prints the production URL, then the homologation URL on the next line.
                        resposta += Environment.NewLine + homologacao;
                        break;
                    case "enviar":
                        // A request operation given without args[1] throws
                        // IndexOutOfRangeException at Le(args[1]), and the catch turns this into
                        // exit code 1.
                        plugin.BeltaroEnviarLoteRps(new BeltaroEnviarLoteRpsEnvio { EnviarLoteRpsEnvio = Le<EnviarLoteRpsEnvio>(args[1]) }, url, certificado, ref resposta);
                        break;
                    case "enviarsincrono":
                        // The synchronous send passes the literals 1 and 0 as the interface's
                        // tentativas and intervalo.
                        plugin.BeltaroEnviarLoteRpsSincrono(new BeltaroEnviarLoteRpsEnvio { EnviarLoteRpsEnvio = Le<EnviarLoteRpsEnvio>(args[1]) }, url, certificado, 1, 0, ref resposta);
                        break;
                    case "consultarlote":
                        plugin.BeltaroConsultarLoteRps(new BeltaroConsultarLoteRpsEnvio { ConsultarLoteRpsEnvio = Le<ConsultarLoteRpsEnvio>(args[1]) }, url, certificado, ref resposta);
                        break;
                    case "cancelar":
                        plugin.BeltaroCancelarNfse(new BeltaroCancelarNfseEnvio { CancelarNfseEnvio = Le<CancelarNfseEnvio>(args[1]) }, url, certificado, ref resposta);
                        break;
                    case "consultarnfse":
                        plugin.BeltaroConsultarNfse(new BeltaroConsultarNfseEnvio { ConsultarNfseFaixaEnvio = Le<ConsultarNfseFaixaEnvio>(args[1]) }, url, certificado, ref resposta);
                        break;
                    case "consultarnfserps":
                        plugin.BeltaroConsultarNfseRps(new BeltaroConsultarNfseRpsEnvio { ConsultarNfseRpsEnvio = Le<ConsultarNfseRpsEnvio>(args[1]) }, url, certificado, ref resposta);
                        break;
                    default:
                        Console.Error.WriteLine("operacao desconhecida: " + args[0]);
                        return 2;
                }
                // resposta stays null if the plug-in never assigns it, and then only an empty line
                // is printed.
                Console.WriteLine(resposta);
                return 0;
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex.Message);
                return 1;
            }
        }

        /// <summary>
        /// Reads the whole file as a single T. If the root element's name or namespace doesn't
        /// match T's XmlRoot, Deserialize throws InvalidOperationException, which Main reports with
        /// exit code 1.
        /// </summary>
        private static T Le<T>(string arquivo)
        {
            using (Stream entrada = File.OpenRead(arquivo))
                return (T)new XmlSerializer(typeof(T)).Deserialize(entrada);
        }
    }
}
