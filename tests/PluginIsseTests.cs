/*
 * Checks the plugin's fixed answers, its version and its two service addresses, without starting a
 * server.
 */
using nfsecomum;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace tests
{
    public class PluginIsseTests
    {
        private readonly IPluginSolucao plugin = new plugins.plugin_isse();

        [Fact]
        public void VersaoInformaSeis()
        {
            string versao = null;
            plugin.Versao(ref versao);
            Assert.Equal("6", versao);
        }

        [Fact]
        public void RetornaURLsDeProducaoEHomologacao()
        {
            string producao = null, homologacao = null;
            plugin.RetornaURLs(ref producao, ref homologacao);
            Assert.Equal("https://isse.MUNICIPIO.UF.gov.br/ws/", producao);
            Assert.Equal("https://isseteste.MUNICIPIO.UF.gov.br/ws/", homologacao);
        }
    }
}
