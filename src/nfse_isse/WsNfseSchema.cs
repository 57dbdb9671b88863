namespace nfse_isse {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd", IncludeInSchema=false)]
    public enum ItemChoiceType {
        
        Cnpj,
        
        Cpf,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.w3.org/2000/09/xmldsig#", IncludeInSchema=false)]
    public enum ItemsChoiceType {
        
        [System.Xml.Serialization.XmlEnumAttribute("##any:")]
        Item,
        
        PGPKeyID,
        
        PGPKeyPacket,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.w3.org/2000/09/xmldsig#", IncludeInSchema=false)]
    public enum ItemsChoiceType1 {
        
        [System.Xml.Serialization.XmlEnumAttribute("##any:")]
        Item,
        
        X509CRL,
        
        X509Certificate,
        
        X509IssuerSerial,
        
        X509SKI,
        
        X509SubjectName,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.w3.org/2000/09/xmldsig#", IncludeInSchema=false)]
    public enum ItemsChoiceType2 {
        
        [System.Xml.Serialization.XmlEnumAttribute("##any:")]
        Item,
        
        KeyName,
        
        KeyValue,
        
        MgmtData,
        
        PGPData,
        
        RetrievalMethod,
        
        SPKIData,
        
        X509Data,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd", IncludeInSchema=false)]
    public enum ItemsChoiceType3 {
        
        DataRecebimento,
        
        ListaMensagemRetorno,
        
        NumeroLote,
        
        Protocolo,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd", IsNullable=false)]
    public partial class EnviarLoteRpsEnvio {
        public tcLoteRps LoteRps { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd")]
    public partial class tcLoteRps {
        [System.Xml.Serialization.XmlAttributeAttribute()] public string Id { get; set; }
        [System.Xml.Serialization.XmlAttributeAttribute()] public string versao { get; set; }
        public string NumeroLote { get; set; }
        public tcCpfCnpj CpfCnpj { get; set; }
        public string InscricaoMunicipal { get; set; }
        public int QuantidadeRps { get; set; }
        [System.Xml.Serialization.XmlArrayItemAttribute("Rps", IsNullable = false)] public tcDeclaracaoPrestacaoServico[] ListaRps { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd")]
    public partial class tcCpfCnpj {
        [System.Xml.Serialization.XmlElementAttribute("Cnpj", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("Cpf", typeof(string))]
        [System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemElementName")]
        public string Item { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public ItemChoiceType ItemElementName { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd")]
    public partial class tcDeclaracaoPrestacaoServico {
        public tcInfDeclaracaoPrestacaoServico InfDeclaracaoPrestacaoServico { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd")]
    public partial class tcInfDeclaracaoPrestacaoServico {
        public tcInfRps Rps { get; set; }
        public System.DateTime Competencia { get; set; }
        public tcDadosServico Servico { get; set; }
        public tcIdentificacaoPrestador Prestador { get; set; }
        public tcDadosTomador Tomador { get; set; }
        public tcDadosIntermediario Intermediario { get; set; }
        public sbyte RegimeEspecialTributacao { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool RegimeEspecialTributacaoSpecified { get; set; }
        public sbyte OptanteSimplesNacional { get; set; }
        public sbyte IncentivoFiscal { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd")]
    public partial class tcInfRps {
        [System.Xml.Serialization.XmlAttributeAttribute()] public string Id { get; set; }
        public tcIdentificacaoRps IdentificacaoRps { get; set; }
        public System.DateTime DataEmissao { get; set; }
        public sbyte Status { get; set; }
        public tcIdentificacaoRps RpsSubstituido { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd")]
    public partial class tcIdentificacaoRps {
        public string Numero { get; set; }
        public string Serie { get; set; }
        public sbyte Tipo { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd")]
    public partial class tcDadosServico {
        public tcValoresDeclaracaoServico Valores { get; set; }
        public sbyte IssRetido { get; set; }
        public sbyte ResponsavelRetencao { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ResponsavelRetencaoSpecified { get; set; }
        public string ItemListaServico { get; set; }
        public int CodigoCnae { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool CodigoCnaeSpecified { get; set; }
        public string CodigoTributacaoMunicipio { get; set; }
        public string Discriminacao { get; set; }
        public int CodigoMunicipio { get; set; }
        public string CodigoPais { get; set; }
        public sbyte ExigibilidadeISS { get; set; }
        public int MunicipioIncidencia { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool MunicipioIncidenciaSpecified { get; set; }
        public string NumeroProcesso { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd")]
    public partial class tcValoresDeclaracaoServico {
        public decimal ValorServicos { get; set; }
        public decimal ValorDeducoes { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ValorDeducoesSpecified { get; set; }
        public decimal ValorPis { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ValorPisSpecified { get; set; }
        public decimal ValorCofins { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ValorCofinsSpecified { get; set; }
        public decimal ValorInss { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ValorInssSpecified { get; set; }
        public decimal ValorIr { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ValorIrSpecified { get; set; }
        public decimal ValorCsll { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ValorCsllSpecified { get; set; }
        public decimal OutrasRetencoes { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool OutrasRetencoesSpecified { get; set; }
        public decimal ValorIss { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ValorIssSpecified { get; set; }
        public decimal Aliquota { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool AliquotaSpecified { get; set; }
        public decimal DescontoIncondicionado { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool DescontoIncondicionadoSpecified { get; set; }
        public decimal DescontoCondicionado { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool DescontoCondicionadoSpecified { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd")]
    public partial class tcIdentificacaoPrestador {
        public tcCpfCnpj CpfCnpj { get; set; }
        public string InscricaoMunicipal { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd")]
    public partial class tcDadosTomador {
        public tcIdentificacaoTomador IdentificacaoTomador { get; set; }
        public string RazaoSocial { get; set; }
        public tcEndereco Endereco { get; set; }
        public tcContato Contato { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd")]
    public partial class tcIdentificacaoTomador {
        public tcCpfCnpj CpfCnpj { get; set; }
        public string InscricaoMunicipal { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd")]
    public partial class tcEndereco {
        public string Endereco { get; set; }
        public string Numero { get; set; }
        public string Complemento { get; set; }
        public string Bairro { get; set; }
        public int CodigoMunicipio { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool CodigoMunicipioSpecified { get; set; }
        public string Uf { get; set; }
        public int CodigoPais { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool CodigoPaisSpecified { get; set; }
        public string Cep { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd")]
    public partial class tcContato {
        public string Telefone { get; set; }
        public string Email { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd")]
    public partial class tcDadosIntermediario { }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd", IsNullable=false)]
    public partial class ConsultarLoteRpsResposta {
        [System.Xml.Serialization.XmlElementAttribute("ListaNfse", typeof(ConsultarLoteRpsRespostaListaNfse))]
        [System.Xml.Serialization.XmlElementAttribute("ListaMensagemRetorno", typeof(ListaMensagemRetorno))]
        [System.Xml.Serialization.XmlElementAttribute("ListaMensagemRetornoLote", typeof(ListaMensagemRetornoLote))]
        public object Item { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd")]
    public partial class ConsultarLoteRpsRespostaListaNfse {
        [System.Xml.Serialization.XmlElementAttribute("CompNfse")] public tcCompNfse[] CompNfse { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd")]
    public partial class ListaMensagemRetorno {
        [System.Xml.Serialization.XmlElementAttribute("MensagemRetorno")] public tcMensagemRetorno[] MensagemRetorno { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd")]
    public partial class tcMensagemRetorno {
        public string Codigo { get; set; }
        public string Mensagem { get; set; }
        public string Correcao { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd")]
    public partial class ListaMensagemRetornoLote {
        [System.Xml.Serialization.XmlElementAttribute("MensagemRetorno")] public tcMensagemRetornoLote[] MensagemRetorno { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd")]
    public partial class tcMensagemRetornoLote {
        public string Codigo { get; set; }
        public string Mensagem { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd")]
    public partial class tcCompNfse {
        public tcNfse Nfse { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd")]
    public partial class tcNfse {
        public tcInfNfse InfNfse { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd")]
    public partial class tcInfNfse {
        [System.Xml.Serialization.XmlAttributeAttribute()] public string Id { get; set; }
        public string Numero { get; set; }
        public string CodigoVerificacao { get; set; }
        public System.DateTime DataEmissao { get; set; }
        public tcValoresNfse ValoresNfse { get; set; }
        public decimal ValorCredito { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ValorCreditoSpecified { get; set; }
        public tcEndereco EnderecoPrestadorServico { get; set; }
        public tcIdentificacaoOrgaoGerador OrgaoGerador { get; set; }
        public tcDeclaracaoPrestacaoServico DeclaracaoPrestacaoServico { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd")]
    public partial class tcValoresNfse {
        public decimal BaseCalculo { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool BaseCalculoSpecified { get; set; }
        public decimal Aliquota { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool AliquotaSpecified { get; set; }
        public decimal ValorIss { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool ValorIssSpecified { get; set; }
        public decimal ValorLiquidoNfse { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd")]
    public partial class tcIdentificacaoOrgaoGerador {
        public int CodigoMunicipio { get; set; }
        public string Uf { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd", IsNullable=false)]
    public partial class EnviarLoteRpsResposta {
        [System.Xml.Serialization.XmlElementAttribute("DataRecebimento", typeof(System.DateTime))]
        [System.Xml.Serialization.XmlElementAttribute("ListaMensagemRetorno", typeof(ListaMensagemRetorno))]
        [System.Xml.Serialization.XmlElementAttribute("NumeroLote", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("Protocolo", typeof(string))]
        [System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemsElementName")]
        public object[] Items { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public ItemsChoiceType3[] ItemsElementName { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd", IsNullable=false)]
    public partial class ConsultarLoteRpsEnvio {
        public tcIdentificacaoPrestador Prestador { get; set; }
        public string Protocolo { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd", IsNullable=false)]
    public partial class CancelarNfseEnvio {
        public tcPedidoCancelamento Pedido { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd")]
    public partial class tcPedidoCancelamento {
        public tcInfPedidoCancelamento InfPedidoCancelamento { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd")]
    public partial class tcInfPedidoCancelamento {
        [System.Xml.Serialization.XmlAttributeAttribute()] public string Id { get; set; }
        public tcIdentificacaoNfse IdentificacaoNfse { get; set; }
        public sbyte CodigoCancelamento { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()] public bool CodigoCancelamentoSpecified { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd")]
    public partial class tcIdentificacaoNfse {
        public string Numero { get; set; }
        public tcCpfCnpj CpfCnpj { get; set; }
        public string InscricaoMunicipal { get; set; }
        public int CodigoMunicipio { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd", IsNullable=false)]
    public partial class CancelarNfseResposta {
        [System.Xml.Serialization.XmlElementAttribute("RetCancelamento", typeof(RetCancelamento))]
        [System.Xml.Serialization.XmlElementAttribute("ListaMensagemRetorno", typeof(ListaMensagemRetorno))]
        public object Item { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd")]
    public partial class RetCancelamento {
        [System.Xml.Serialization.XmlElementAttribute("NfseCancelamento")] public tcCancelamentoNfse[] NfseCancelamento { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd")]
    public partial class tcCancelamentoNfse {
        public tcConfirmacaoCancelamento Confirmacao { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd")]
    public partial class tcConfirmacaoCancelamento {
        public tcPedidoCancelamento Pedido { get; set; }
        public System.DateTime DataHora { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd", IsNullable=false)]
    public partial class ConsultarNfseFaixaEnvio {
        public tcIdentificacaoPrestador Prestador { get; set; }
        public ConsultarNfseFaixaEnvioFaixa Faixa { get; set; }
        public string Pagina { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd")]
    public partial class ConsultarNfseFaixaEnvioFaixa {
        public string NumeroNfseInicial { get; set; }
        public string NumeroNfseFinal { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd", IsNullable=false)]
    public partial class ConsultarNfseFaixaResposta {
        [System.Xml.Serialization.XmlElementAttribute("ListaNfse", typeof(ConsultarNfseFaixaRespostaListaNfse))]
        [System.Xml.Serialization.XmlElementAttribute("ListaMensagemRetorno", typeof(ListaMensagemRetorno))]
        public object Item { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd")]
    public partial class ConsultarNfseFaixaRespostaListaNfse {
        [System.Xml.Serialization.XmlElementAttribute("CompNfse")] public tcCompNfse[] CompNfse { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd", IsNullable=false)]
    public partial class ConsultarNfseRpsEnvio {
        public tcIdentificacaoRps IdentificacaoRps { get; set; }
        public tcIdentificacaoPrestador Prestador { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd", IsNullable=false)]
    public partial class ConsultarNfseRpsResposta {
        [System.Xml.Serialization.XmlElementAttribute("CompNfse", typeof(tcCompNfse))]
        [System.Xml.Serialization.XmlElementAttribute("ListaMensagemRetorno", typeof(ListaMensagemRetorno))]
        public object Item { get; set; }
    }
}
