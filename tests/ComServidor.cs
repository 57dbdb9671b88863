/*
 * Base class for the integration tests: each test instance starts a local server on a free
 * loopback port and disposes of it afterwards. It also loads the test certificate, reads sample
 * request files into the plugin's request types and parses response strings into XML.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.Xml;
using System.Xml.Serialization;
using nfsecomum;
using ServidorIsse;

namespace tests
{
    /// <summary>
    /// Starts the city's service stand-in on a free local port for each test, and reads the sample
    /// requests of exemplo/ as the host would hand them in.
    /// </summary>
    public abstract class ComServidor : IDisposable
    {
        protected readonly IPluginSolucao plugin = new plugins.plugin_isse();
        protected readonly X509Certificate2 certificado = new X509Certificate2(Arquivo("certificado-teste.pfx"), "teste123");
        protected readonly string url;
        private readonly Servidor servidor;

        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own server with fresh
        /// state and a new port.
        /// </summary>
        protected ComServidor()
        {
            // Port 0 makes the OS choose a free port; the listener is stopped right away so that
            // Servidor can bind the same port.
            TcpListener livre = new TcpListener(IPAddress.Loopback, 0);
            livre.Start();
            url = "http://localhost:" + ((IPEndPoint)livre.LocalEndpoint).Port + "/ws/";
            livre.Stop();
            servidor = new Servidor(url);
            servidor.Inicia();
        }

        public void Dispose()
        {
            servidor.Para();
        }

        private static string Arquivo(string nome)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, nome);
        }

        /// <summary>
        /// Reads files from the test output directory, so the sample XML and the certificate must
        /// be copied there.
        /// </summary>
        protected static T Le<T>(string nome)
        {
            using (Stream arquivo = File.OpenRead(Arquivo(nome)))
                return (T)new XmlSerializer(typeof(T)).Deserialize(arquivo);
        }

        protected static BeltaroEnviarLoteRpsEnvio Lote()
        {
            return new BeltaroEnviarLoteRpsEnvio { EnviarLoteRpsEnvio = Le<nfsetipos.EnviarLoteRpsEnvio>("lote.xml") };
        }

        protected static XmlDocument Xml(string resposta)
        {
            XmlDocument doc = new XmlDocument();
            // A leading U+FEFF character would make LoadXml fail with "data at root level", so it
            // is removed first.
            doc.LoadXml(resposta.TrimStart('\uFEFF'));
            return doc;
        }

        /// <summary>
        /// Matches the local name in any namespace; an out-of-range index yields a null node, so
        /// the call then throws instead of returning empty text.
        /// </summary>
        protected static string Texto(XmlDocument doc, string tag, int indice = 0)
        {
            return doc.GetElementsByTagName(tag, "*")[indice].InnerText;
        }
    }
}
