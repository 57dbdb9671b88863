namespace proxy_isse
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("SharpDevelop", "4.1.0.8000-736b5b66")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="NfseServicesBinding", Namespace="https://isseteste.maringa.pr.gov.br/ws/")]
    public class NfseServicesService : System.Web.Services.Protocols.SoapHttpClientProtocol {

        public NfseServicesService() {
            this.Url = "https://isseteste.maringa.pr.gov.br/ws/";
        }

        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://isseteste.maringa.pr.gov.br/ws/#EnviarLoteRps", RequestNamespace="https://isseteste.maringa.pr.gov.br/ws/", ResponseNamespace="https://isseteste.maringa.pr.gov.br/ws/")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public string EnviarLoteRps(string xml) {
            object[] results = this.Invoke("EnviarLoteRps", new object[] {
                        xml});
            return ((string)(results[0]));
        }

        public System.IAsyncResult BeginEnviarLoteRps(string xml, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("EnviarLoteRps", new object[] {
                        xml}, callback, asyncState);
        }

        public string EndEnviarLoteRps(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }

        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://isseteste.maringa.pr.gov.br/ws/#EnviarLoteRpsSincrono", RequestNamespace="https://isseteste.maringa.pr.gov.br/ws/", ResponseNamespace="https://isseteste.maringa.pr.gov.br/ws/")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public string EnviarLoteRpsSincrono(string xml) {
            object[] results = this.Invoke("EnviarLoteRpsSincrono", new object[] {
                        xml});
            return ((string)(results[0]));
        }

        public System.IAsyncResult BeginEnviarLoteRpsSincrono(string xml, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("EnviarLoteRpsSincrono", new object[] {
                        xml}, callback, asyncState);
        }

        public string EndEnviarLoteRpsSincrono(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }

        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://isseteste.maringa.pr.gov.br/ws/#GerarNfse", RequestNamespace="https://isseteste.maringa.pr.gov.br/ws/", ResponseNamespace="https://isseteste.maringa.pr.gov.br/ws/")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public string GerarNfse(string xml) {
            object[] results = this.Invoke("GerarNfse", new object[] {
                        xml});
            return ((string)(results[0]));
        }

        public System.IAsyncResult BeginGerarNfse(string xml, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GerarNfse", new object[] {
                        xml}, callback, asyncState);
        }

        public string EndGerarNfse(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }

        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://isseteste.maringa.pr.gov.br/ws/#CancelarNfse", RequestNamespace="https://isseteste.maringa.pr.gov.br/ws/", ResponseNamespace="https://isseteste.maringa.pr.gov.br/ws/")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public string CancelarNfse(string xml) {
            object[] results = this.Invoke("CancelarNfse", new object[] {
                        xml});
            return ((string)(results[0]));
        }

        public System.IAsyncResult BeginCancelarNfse(string xml, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("CancelarNfse", new object[] {
                        xml}, callback, asyncState);
        }

        public string EndCancelarNfse(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }

        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://isseteste.maringa.pr.gov.br/ws/#SubstituirNfse", RequestNamespace="https://isseteste.maringa.pr.gov.br/ws/", ResponseNamespace="https://isseteste.maringa.pr.gov.br/ws/")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public string SubstituirNfse(string xml) {
            object[] results = this.Invoke("SubstituirNfse", new object[] {
                        xml});
            return ((string)(results[0]));
        }

        public System.IAsyncResult BeginSubstituirNfse(string xml, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SubstituirNfse", new object[] {
                        xml}, callback, asyncState);
        }

        public string EndSubstituirNfse(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }

        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://isseteste.maringa.pr.gov.br/ws/#ConsultarLoteRps", RequestNamespace="https://isseteste.maringa.pr.gov.br/ws/", ResponseNamespace="https://isseteste.maringa.pr.gov.br/ws/")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public string ConsultarLoteRps(string xml) {
            object[] results = this.Invoke("ConsultarLoteRps", new object[] {
                        xml});
            return ((string)(results[0]));
        }

        public System.IAsyncResult BeginConsultarLoteRps(string xml, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("ConsultarLoteRps", new object[] {
                        xml}, callback, asyncState);
        }

        public string EndConsultarLoteRps(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }

        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://isseteste.maringa.pr.gov.br/ws/#ConsultarNfseRps", RequestNamespace="https://isseteste.maringa.pr.gov.br/ws/", ResponseNamespace="https://isseteste.maringa.pr.gov.br/ws/")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public string ConsultarNfseRps(string xml) {
            object[] results = this.Invoke("ConsultarNfseRps", new object[] {
                        xml});
            return ((string)(results[0]));
        }

        public System.IAsyncResult BeginConsultarNfseRps(string xml, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("ConsultarNfseRps", new object[] {
                        xml}, callback, asyncState);
        }

        public string EndConsultarNfseRps(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }

        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://isseteste.maringa.pr.gov.br/ws/#ConsultarNfseServicoPrestado", RequestNamespace="https://isseteste.maringa.pr.gov.br/ws/", ResponseNamespace="https://isseteste.maringa.pr.gov.br/ws/")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public string ConsultarNfseServicoPrestado(string xml) {
            object[] results = this.Invoke("ConsultarNfseServicoPrestado", new object[] {
                        xml});
            return ((string)(results[0]));
        }

        public System.IAsyncResult BeginConsultarNfseServicoPrestado(string xml, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("ConsultarNfseServicoPrestado", new object[] {
                        xml}, callback, asyncState);
        }

        public string EndConsultarNfseServicoPrestado(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }

        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://isseteste.maringa.pr.gov.br/ws/#ConsultarNfseServicoTomado", RequestNamespace="https://isseteste.maringa.pr.gov.br/ws/", ResponseNamespace="https://isseteste.maringa.pr.gov.br/ws/")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public string ConsultarNfseServicoTomado(string xml) {
            object[] results = this.Invoke("ConsultarNfseServicoTomado", new object[] {
                        xml});
            return ((string)(results[0]));
        }

        public System.IAsyncResult BeginConsultarNfseServicoTomado(string xml, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("ConsultarNfseServicoTomado", new object[] {
                        xml}, callback, asyncState);
        }

        public string EndConsultarNfseServicoTomado(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }

        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://isseteste.maringa.pr.gov.br/ws/#ConsultarNfseFaixa", RequestNamespace="https://isseteste.maringa.pr.gov.br/ws/", ResponseNamespace="https://isseteste.maringa.pr.gov.br/ws/")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public string ConsultarNfseFaixa(string xml) {
            object[] results = this.Invoke("ConsultarNfseFaixa", new object[] {
                        xml});
            return ((string)(results[0]));
        }

        public System.IAsyncResult BeginConsultarNfseFaixa(string xml, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("ConsultarNfseFaixa", new object[] {
                        xml}, callback, asyncState);
        }

        public string EndConsultarNfseFaixa(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }

        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://isseteste.maringa.pr.gov.br/ws/#ValidarXml", RequestNamespace="https://isseteste.maringa.pr.gov.br/ws/", ResponseNamespace="https://isseteste.maringa.pr.gov.br/ws/")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public object ValidarXml(string xml) {
            object[] results = this.Invoke("ValidarXml", new object[] {
                        xml});
            return ((object)(results[0]));
        }

        public System.IAsyncResult BeginValidarXml(string xml, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("ValidarXml", new object[] {
                        xml}, callback, asyncState);
        }

        public object EndValidarXml(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((object)(results[0]));
        }

        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://isseteste.maringa.pr.gov.br/ws/#Teste", RequestNamespace="https://isseteste.maringa.pr.gov.br/ws/", ResponseNamespace="https://isseteste.maringa.pr.gov.br/ws/")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public object Teste(string xml) {
            object[] results = this.Invoke("Teste", new object[] {
                        xml});
            return ((object)(results[0]));
        }

        public System.IAsyncResult BeginTeste(string xml, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("Teste", new object[] {
                        xml}, callback, asyncState);
        }

        public object EndTeste(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((object)(results[0]));
        }
    }
}
