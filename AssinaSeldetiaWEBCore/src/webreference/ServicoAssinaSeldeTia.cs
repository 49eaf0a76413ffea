namespace AssinaSeldetiaWEBCore.webreference {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Web.Services.Description;
    
    
    /// <summary>
    /// Client proxy of the document web service (SOAP 1.1, document/literal, http://tempuri.org/).
    /// Only the methods the program calls.
    /// </summary>
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [WebServiceBindingAttribute(Name="ServicoAssinaSeldeTiaSoap", Namespace="http://tempuri.org/")]
    public partial class ServicoAssinaSeldeTia : SoapHttpClientProtocol {
        
        /// <summary>
        /// The endpoint address comes from the application settings, so pointing at another server
        /// needs only a settings change; Url can also be reassigned after construction.
        /// </summary>
        public ServicoAssinaSeldeTia() {
            this.Url = global::AssinaSeldetiaWEBCore.Properties.Settings.Default.AssinaSeldetiaWEBCore_webreference_ServicoAssinaSeldeTia;
        }
        
        /// <summary>
        /// With the wrapped style, the request and response elements take the method and parameter
        /// names, so renaming a parameter here changes the XML the service receives.
        /// </summary>
        [SoapDocumentMethodAttribute("http://tempuri.org/AutenticacaoAssinaWeb", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public bool AutenticacaoAssinaWeb(string chave, string senha, string versao, ref string token, ref string erro) {
            // The current token and erro are sent in the request as well. Invoke returns the
            // return value first, then the ref parameters in declaration order: results[0] is the
            // bool, results[1] token and results[2] erro.
            object[] results = this.Invoke("AutenticacaoAssinaWeb", new object[] {chave, senha, versao, token, erro});
            token = ((string)(results[1]));
            erro = ((string)(results[2]));
            return ((bool)(results[0]));
        }
        
        [SoapDocumentMethodAttribute("http://tempuri.org/RecebeListaArquivoJSON", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public bool RecebeListaArquivoJSON(string token, string chave, string senha, string dataInicio, string dataFim, string codigoDocumento, ref string listaJSON, ref string erro) {
            // The dates travel as plain strings; the proxy does not check their format, so the
            // caller must pass the format the service expects.
            object[] results = this.Invoke("RecebeListaArquivoJSON", new object[] {token, chave, senha, dataInicio, dataFim, codigoDocumento, listaJSON, erro});
            listaJSON = ((string)(results[1]));
            erro = ((string)(results[2]));
            return ((bool)(results[0]));
        }
        
        [SoapDocumentMethodAttribute("http://tempuri.org/AutenticacaoV2", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public bool AutenticacaoV2(string chave, string senha, ref string cripto, ref string erro) {
            object[] results = this.Invoke("AutenticacaoV2", new object[] {chave, senha, cripto, erro});
            cripto = ((string)(results[1]));
            erro = ((string)(results[2]));
            return ((bool)(results[0]));
        }
        
        [SoapDocumentMethodAttribute("http://tempuri.org/Autenticacao", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public bool Autenticacao(string chave, string senha, ref string sessionkey, ref string erro) {
            object[] results = this.Invoke("Autenticacao", new object[] {chave, senha, sessionkey, erro});
            sessionkey = ((string)(results[1]));
            erro = ((string)(results[2]));
            return ((bool)(results[0]));
        }
        
        [SoapDocumentMethodAttribute("http://tempuri.org/GetHtmlLaudoPeloIdDocumento", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public bool GetHtmlLaudoPeloIdDocumento(string cripto, string chave, long idDocumento, ref string html, ref string erro) {
            object[] results = this.Invoke("GetHtmlLaudoPeloIdDocumento", new object[] {cripto, chave, idDocumento, html, erro});
            html = ((string)(results[1]));
            erro = ((string)(results[2]));
            return ((bool)(results[0]));
        }
        
        [SoapDocumentMethodAttribute("http://tempuri.org/ValidaAssinanteDoCliente", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public bool ValidaAssinanteDoCliente(string cripto, string nomeCertificado, ref string erro) {
            // There is only one ref parameter here, so erro is results[1] and not results[2].
            object[] results = this.Invoke("ValidaAssinanteDoCliente", new object[] {cripto, nomeCertificado, erro});
            erro = ((string)(results[1]));
            return ((bool)(results[0]));
        }
        
        [SoapDocumentMethodAttribute("http://tempuri.org/Enviardocumento", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public bool Enviardocumento(string cripto, string chave, string senha, long idDocumento, byte[] documento, ref string erro) {
            // The byte array is Base64-encoded inside the SOAP body, so the whole document is held
            // in memory and the message grows by about a third. For example, a 3 MB PDF is sent as
            // roughly 4 MB.
            object[] results = this.Invoke("Enviardocumento", new object[] {cripto, chave, senha, idDocumento, documento, erro});
            // As in ValidaAssinanteDoCliente, erro is the only ref parameter and sits at
            // results[1].
            erro = ((string)(results[1]));
            return ((bool)(results[0]));
        }
        
        [SoapDocumentMethodAttribute("http://tempuri.org/VerificarVersaoAssinaWeb", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public bool VerificarVersaoAssinaWeb(string sessionkey, ref string versao, ref string erro) {
            object[] results = this.Invoke("VerificarVersaoAssinaWeb", new object[] {sessionkey, versao, erro});
            versao = ((string)(results[1]));
            erro = ((string)(results[2]));
            return ((bool)(results[0]));
        }
    }
}
