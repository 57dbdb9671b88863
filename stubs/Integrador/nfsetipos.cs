// Stand-in for the NFS-e integrator's standard ABRASF types (namespace nfsetipos), which can't be had:
// only the types and members that plugin_isse reads and writes, laid out so that a standard request
// XML deserializes into them and the plug-in's replies serialize as standard XML.
using System.Xml.Serialization;

namespace nfsetipos
{
    public static class Abrasf
    {
        public const string Ns = "http://www.abrasf.org.br/nfse.xsd";
    }

    [XmlType(Namespace = Abrasf.Ns, IncludeInSchema = false)]
    public enum ItemChoiceType { Cnpj, Cpf }

    [XmlType(Namespace = Abrasf.Ns, IncludeInSchema = false)]
    public enum ItemsChoiceType3 { DataRecebimento, ListaMensagemRetorno, NumeroLote, Protocolo }

    [XmlType(Namespace = Abrasf.Ns)]
    [XmlRoot(Namespace = Abrasf.Ns, IsNullable = false)]
    public class EnviarLoteRpsEnvio {
        public tcLoteRps LoteRps { get; set; }
    }
    [XmlType(Namespace = Abrasf.Ns)]
    public class tcLoteRps {
        [XmlAttribute] public string Id { get; set; }
        [XmlAttribute] public string versao { get; set; }
        public string NumeroLote { get; set; }
        public tcCpfCnpj CpfCnpj { get; set; }
        public string InscricaoMunicipal { get; set; }
        public int QuantidadeRps { get; set; }
        [XmlArrayItem("Rps", IsNullable = false)] public tcDeclaracaoPrestacaoServico[] ListaRps { get; set; }
    }
    [XmlType(Namespace = Abrasf.Ns)]
    public class tcCpfCnpj {
        [XmlElement("Cnpj", typeof(string))]
        [XmlElement("Cpf", typeof(string))]
        [XmlChoiceIdentifier("ItemElementName")]
        public string Item { get; set; }
        [XmlIgnore] public ItemChoiceType ItemElementName { get; set; }
    }
    [XmlType(Namespace = Abrasf.Ns)]
    public class tcDeclaracaoPrestacaoServico {
        public tcInfDeclaracaoPrestacaoServico InfDeclaracaoPrestacaoServico { get; set; }
    }
    [XmlType(Namespace = Abrasf.Ns)]
    public class tcInfDeclaracaoPrestacaoServico {
        public tcInfRps Rps { get; set; }
        [XmlElement(DataType = "date")] public System.DateTime Competencia { get; set; }
        public tcDadosServico Servico { get; set; }
        public tcIdentificacaoPrestador Prestador { get; set; }
        public tcDadosTomador Tomador { get; set; }
        public tcDadosIntermediario Intermediario { get; set; }
        public tcDadosConstrucaoCivil ConstrucaoCivil { get; set; }
        public sbyte RegimeEspecialTributacao { get; set; }
        [XmlIgnore] public bool RegimeEspecialTributacaoSpecified { get; set; }
        public sbyte OptanteSimplesNacional { get; set; }
        public sbyte IncentivoFiscal { get; set; }
    }
    [XmlType(Namespace = Abrasf.Ns)]
    public class tcInfRps {
        [XmlAttribute] public string Id { get; set; }
        public tcIdentificacaoRps IdentificacaoRps { get; set; }
        [XmlElement(DataType = "date")] public System.DateTime DataEmissao { get; set; }
        public sbyte Status { get; set; }
        public tcIdentificacaoRps RpsSubstituido { get; set; }
    }
    [XmlType(Namespace = Abrasf.Ns)]
    public class tcIdentificacaoRps {
        public string Numero { get; set; }
        public string Serie { get; set; }
        public sbyte Tipo { get; set; }
    }
    [XmlType(Namespace = Abrasf.Ns)]
    public class tcDadosServico {
        public tcValoresDeclaracaoServico Valores { get; set; }
        public sbyte IssRetido { get; set; }
        public sbyte ResponsavelRetencao { get; set; }
        [XmlIgnore] public bool ResponsavelRetencaoSpecified { get; set; }
        public string ItemListaServico { get; set; }
        public int CodigoCnae { get; set; }
        [XmlIgnore] public bool CodigoCnaeSpecified { get; set; }
        public string CodigoTributacaoMunicipio { get; set; }
        public string Discriminacao { get; set; }
        public int CodigoMunicipio { get; set; }
        public string CodigoPais { get; set; }
        public sbyte ExigibilidadeISS { get; set; }
        public int MunicipioIncidencia { get; set; }
        [XmlIgnore] public bool MunicipioIncidenciaSpecified { get; set; }
        public string NumeroProcesso { get; set; }
    }
    [XmlType(Namespace = Abrasf.Ns)]
    public class tcValoresDeclaracaoServico {
        public decimal ValorServicos { get; set; }
        public decimal ValorDeducoes { get; set; }
        [XmlIgnore] public bool ValorDeducoesSpecified { get; set; }
        public decimal ValorPis { get; set; }
        [XmlIgnore] public bool ValorPisSpecified { get; set; }
        public decimal ValorCofins { get; set; }
        [XmlIgnore] public bool ValorCofinsSpecified { get; set; }
        public decimal ValorInss { get; set; }
        [XmlIgnore] public bool ValorInssSpecified { get; set; }
        public decimal ValorIr { get; set; }
        [XmlIgnore] public bool ValorIrSpecified { get; set; }
        public decimal ValorCsll { get; set; }
        [XmlIgnore] public bool ValorCsllSpecified { get; set; }
        public decimal OutrasRetencoes { get; set; }
        [XmlIgnore] public bool OutrasRetencoesSpecified { get; set; }
        public decimal ValorIss { get; set; }
        [XmlIgnore] public bool ValorIssSpecified { get; set; }
        public decimal Aliquota { get; set; }
        [XmlIgnore] public bool AliquotaSpecified { get; set; }
        public decimal DescontoIncondicionado { get; set; }
        [XmlIgnore] public bool DescontoIncondicionadoSpecified { get; set; }
        public decimal DescontoCondicionado { get; set; }
        [XmlIgnore] public bool DescontoCondicionadoSpecified { get; set; }
    }
    [XmlType(Namespace = Abrasf.Ns)]
    public class tcIdentificacaoPrestador {
        public tcCpfCnpj CpfCnpj { get; set; }
        public string InscricaoMunicipal { get; set; }
    }
    [XmlType(Namespace = Abrasf.Ns)]
    public class tcDadosTomador {
        public tcIdentificacaoTomador IdentificacaoTomador { get; set; }
        public string RazaoSocial { get; set; }
        public tcEndereco Endereco { get; set; }
        public tcContato Contato { get; set; }
    }
    [XmlType(Namespace = Abrasf.Ns)]
    public class tcIdentificacaoTomador {
        public tcCpfCnpj CpfCnpj { get; set; }
        public string InscricaoMunicipal { get; set; }
    }
    [XmlType(Namespace = Abrasf.Ns)]
    public class tcEndereco {
        public string Endereco { get; set; }
        public string Numero { get; set; }
        public string Complemento { get; set; }
        public string Bairro { get; set; }
        public int CodigoMunicipio { get; set; }
        [XmlIgnore] public bool CodigoMunicipioSpecified { get; set; }
        public string Uf { get; set; }
        public int CodigoPais { get; set; }
        [XmlIgnore] public bool CodigoPaisSpecified { get; set; }
        public string Cep { get; set; }
    }
    [XmlType(Namespace = Abrasf.Ns)]
    public class tcContato {
        public string Telefone { get; set; }
        public string Email { get; set; }
    }
    [XmlType(Namespace = Abrasf.Ns)]
    public class tcDadosIntermediario { }
    [XmlType(Namespace = Abrasf.Ns)]
    public class tcDadosConstrucaoCivil { }
    [XmlType(Namespace = Abrasf.Ns)]
    [XmlRoot(Namespace = Abrasf.Ns, IsNullable = false)]
    public class ConsultarLoteRpsResposta {
        public sbyte Situacao { get; set; }
        [XmlElement("ListaNfse", typeof(ConsultarLoteRpsRespostaListaNfse))]
        [XmlElement("ListaMensagemRetorno", typeof(ListaMensagemRetorno))]
        [XmlElement("ListaMensagemRetornoLote", typeof(ListaMensagemRetornoLote))]
        public object Item { get; set; }
    }
    [XmlType(Namespace = Abrasf.Ns)]
    public class ConsultarLoteRpsRespostaListaNfse {
        [XmlElement("CompNfse")] public tcCompNfse[] CompNfse { get; set; }
    }
    [XmlType(Namespace = Abrasf.Ns)]
    public class ListaMensagemRetorno {
        [XmlElement("MensagemRetorno")] public tcMensagemRetorno[] MensagemRetorno { get; set; }
    }
    [XmlType(Namespace = Abrasf.Ns)]
    public class tcMensagemRetorno {
        public string Codigo { get; set; }
        public string Mensagem { get; set; }
        public string Correcao { get; set; }
    }
    [XmlType(Namespace = Abrasf.Ns)]
    public class ListaMensagemRetornoLote {
        [XmlElement("MensagemRetorno")] public tcMensagemRetornoLote[] MensagemRetorno { get; set; }
    }
    [XmlType(Namespace = Abrasf.Ns)]
    public class tcMensagemRetornoLote {
        public string Codigo { get; set; }
        public string Mensagem { get; set; }
    }
    [XmlType(Namespace = Abrasf.Ns)]
    public class tcCompNfse {
        public tcNfse Nfse { get; set; }
    }
    [XmlType(Namespace = Abrasf.Ns)]
    public class tcNfse {
        [XmlAttribute] public string versao { get; set; }
        public tcInfNfse InfNfse { get; set; }
    }
    [XmlType(Namespace = Abrasf.Ns)]
    public class tcInfNfse {
        [XmlAttribute] public string Id { get; set; }
        public string Numero { get; set; }
        public string CodigoVerificacao { get; set; }
        public System.DateTime DataEmissao { get; set; }
        public string NfseSubstituida { get; set; }
        public string OutrasInformacoes { get; set; }
        public tcValoresNfse ValoresNfse { get; set; }
        public decimal ValorCredito { get; set; }
        [XmlIgnore] public bool ValorCreditoSpecified { get; set; }
        public tcEndereco EnderecoPrestadorServico { get; set; }
        public tcIdentificacaoOrgaoGerador OrgaoGerador { get; set; }
        public tcDeclaracaoPrestacaoServico DeclaracaoPrestacaoServico { get; set; }
    }
    [XmlType(Namespace = Abrasf.Ns)]
    public class tcValoresNfse {
        public decimal BaseCalculo { get; set; }
        [XmlIgnore] public bool BaseCalculoSpecified { get; set; }
        public decimal Aliquota { get; set; }
        [XmlIgnore] public bool AliquotaSpecified { get; set; }
        public decimal ValorIss { get; set; }
        [XmlIgnore] public bool ValorIssSpecified { get; set; }
        public decimal ValorLiquidoNfse { get; set; }
    }
    [XmlType(Namespace = Abrasf.Ns)]
    public class tcIdentificacaoOrgaoGerador {
        public int CodigoMunicipio { get; set; }
        public string Uf { get; set; }
    }
    [XmlType(Namespace = Abrasf.Ns)]
    [XmlRoot(Namespace = Abrasf.Ns, IsNullable = false)]
    public class EnviarLoteRpsResposta {
        [XmlElement("DataRecebimento", typeof(System.DateTime))]
        [XmlElement("ListaMensagemRetorno", typeof(ListaMensagemRetorno))]
        [XmlElement("NumeroLote", typeof(string))]
        [XmlElement("Protocolo", typeof(string))]
        [XmlChoiceIdentifier("ItemsElementName")]
        public object[] Items { get; set; }
        [XmlIgnore] public ItemsChoiceType3[] ItemsElementName { get; set; }
    }
    [XmlType(Namespace = Abrasf.Ns)]
    [XmlRoot(Namespace = Abrasf.Ns, IsNullable = false)]
    public class ConsultarLoteRpsEnvio {
        public tcIdentificacaoPrestador Prestador { get; set; }
        public string Protocolo { get; set; }
    }
    [XmlType(Namespace = Abrasf.Ns)]
    [XmlRoot(Namespace = Abrasf.Ns, IsNullable = false)]
    public class CancelarNfseEnvio {
        public tcPedidoCancelamento Pedido { get; set; }
    }
    [XmlType(Namespace = Abrasf.Ns)]
    public class tcPedidoCancelamento {
        public tcInfPedidoCancelamento InfPedidoCancelamento { get; set; }
    }
    [XmlType(Namespace = Abrasf.Ns)]
    public class tcInfPedidoCancelamento {
        [XmlAttribute] public string Id { get; set; }
        public tcIdentificacaoNfse IdentificacaoNfse { get; set; }
        public sbyte CodigoCancelamento { get; set; }
        [XmlIgnore] public bool CodigoCancelamentoSpecified { get; set; }
    }
    [XmlType(Namespace = Abrasf.Ns)]
    public class tcIdentificacaoNfse {
        public string Numero { get; set; }
        public tcCpfCnpj CpfCnpj { get; set; }
        public string InscricaoMunicipal { get; set; }
        public int CodigoMunicipio { get; set; }
    }
    [XmlType(Namespace = Abrasf.Ns)]
    [XmlRoot(Namespace = Abrasf.Ns, IsNullable = false)]
    public class CancelarNfseResposta {
        [XmlElement("RetCancelamento", typeof(RetCancelamento))]
        [XmlElement("ListaMensagemRetorno", typeof(ListaMensagemRetorno))]
        public object Item { get; set; }
    }
    [XmlType(Namespace = Abrasf.Ns)]
    public class RetCancelamento {
        [XmlElement("NfseCancelamento")] public tcCancelamentoNfse[] NfseCancelamento { get; set; }
    }
    [XmlType(Namespace = Abrasf.Ns)]
    public class tcCancelamentoNfse {
        [XmlAttribute] public string versao { get; set; }
        public tcConfirmacaoCancelamento Confirmacao { get; set; }
    }
    [XmlType(Namespace = Abrasf.Ns)]
    public class tcConfirmacaoCancelamento {
        public tcPedidoCancelamento Pedido { get; set; }
        public System.DateTime DataHora { get; set; }
    }
    [XmlType(Namespace = Abrasf.Ns)]
    [XmlRoot(Namespace = Abrasf.Ns, IsNullable = false)]
    public class ConsultarNfseFaixaEnvio {
        public tcIdentificacaoPrestador Prestador { get; set; }
        public ConsultarNfseFaixaEnvioFaixa Faixa { get; set; }
        public string Pagina { get; set; }
    }
    [XmlType(Namespace = Abrasf.Ns)]
    public class ConsultarNfseFaixaEnvioFaixa {
        public string NumeroNfseInicial { get; set; }
        public string NumeroNfseFinal { get; set; }
    }
    [XmlType(Namespace = Abrasf.Ns)]
    [XmlRoot(Namespace = Abrasf.Ns, IsNullable = false)]
    public class ConsultarNfseFaixaResposta {
        [XmlElement("ListaNfse", typeof(ConsultarNfseFaixaRespostaListaNfse))]
        [XmlElement("ListaMensagemRetorno", typeof(ListaMensagemRetorno))]
        public object Item { get; set; }
    }
    [XmlType(Namespace = Abrasf.Ns)]
    public class ConsultarNfseFaixaRespostaListaNfse {
        [XmlElement("CompNfse")] public tcCompNfse[] CompNfse { get; set; }
    }
    [XmlType(Namespace = Abrasf.Ns)]
    [XmlRoot(Namespace = Abrasf.Ns, IsNullable = false)]
    public class ConsultarNfseRpsEnvio {
        public tcIdentificacaoRps IdentificacaoRps { get; set; }
        public tcIdentificacaoPrestador Prestador { get; set; }
    }
    [XmlType(Namespace = Abrasf.Ns)]
    [XmlRoot(Namespace = Abrasf.Ns, IsNullable = false)]
    public class ConsultarNfseRpsResposta {
        [XmlElement("CompNfse", typeof(tcCompNfse))]
        [XmlElement("ListaMensagemRetorno", typeof(ListaMensagemRetorno))]
        public object Item { get; set; }
    }
}
