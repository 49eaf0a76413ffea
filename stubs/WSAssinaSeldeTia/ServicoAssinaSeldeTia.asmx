<%@ WebService Language="C#" Class="ServicoAssinaSeldeTia" %>
<%@ Assembly Name="System.Xml.Linq" %>
// Stand-in for the maker's document web service ServicoAssinaSeldeTia; its data is App_Data/dados.xml.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security;
using System.Web;
using System.Web.Script.Serialization;
using System.Web.Services;
using System.Xml.Linq;

[WebService(Namespace = "http://tempuri.org/")]
[WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
public class ServicoAssinaSeldeTia : WebService
{
	// "T"/"C"/"S" + token, cripto or sessionkey -> chave of the client it was given to
	static readonly Dictionary<string, string> sessoes = new Dictionary<string, string>();

	static XElement Dados()
	{
		return XElement.Load(HttpContext.Current.Server.MapPath("~/App_Data/dados.xml"));
	}

	static bool Erro(int codigo, string mensagem, ref string erro)
	{
		erro = "<erro><codigo>" + codigo + "</codigo><mensagem>" + SecurityElement.Escape(mensagem) + "</mensagem></erro>";
		return false;
	}

	static XElement Usuario(XElement dados, string chave, string senha)
	{
		return dados.Elements("usuario").FirstOrDefault(u => (string)u.Attribute("chave") == chave && (string)u.Attribute("senha") == senha);
	}

	static string Sessao(string tipo, string valor)
	{
		string chave;
		lock (sessoes)
			return valor != null && sessoes.TryGetValue(tipo + valor, out chave) ? chave : null;
	}

	static bool Autentica(string tipo, string chave, string senha, ref string valor, ref string erro)
	{
		if (Usuario(Dados(), chave, senha) == null)
			return Erro(1, "Chave ou senha inválida", ref erro);
		valor = Guid.NewGuid().ToString("N");
		lock (sessoes)
			sessoes[tipo + valor] = chave;
		return true;
	}

	// Dates are relative to today: meses = months before the current one, dia = day of that month (not after today).
	static DateTime DataInclusao(XElement doc)
	{
		DateTime hoje = DateTime.Today;
		DateTime data = new DateTime(hoje.Year, hoje.Month, 1).AddMonths(-(int)doc.Attribute("meses")).AddDays((int)doc.Attribute("dia") - 1);
		return (data > hoje ? hoje : data).AddHours(12);
	}

	static XElement Documento(XElement dados, string chave, long id)
	{
		return dados.Elements("documento").FirstOrDefault(d => (string)d.Attribute("cliente") == chave && (long)d.Attribute("id") == id);
	}

	[WebMethod]
	public bool AutenticacaoAssinaWeb(string chave, string senha, string versao, ref string token, ref string erro)
	{
		if (string.IsNullOrEmpty(versao))
			return Erro(2, "Versão do Assina SeldeTia Web não informada", ref erro);
		return Autentica("T", chave, senha, ref token, ref erro);
	}

	[WebMethod]
	public bool AutenticacaoV2(string chave, string senha, ref string cripto, ref string erro)
	{
		return Autentica("C", chave, senha, ref cripto, ref erro);
	}

	[WebMethod]
	public bool Autenticacao(string chave, string senha, ref string sessionkey, ref string erro)
	{
		return Autentica("S", chave, senha, ref sessionkey, ref erro);
	}

	[WebMethod]
	public bool RecebeListaArquivoJSON(string token, string chave, string senha, string dataInicio, string dataFim, string codigoDocumento, ref string listaJSON, ref string erro)
	{
		XElement dados = Dados();
		if (chave == null || Sessao("T", token) != chave || Usuario(dados, chave, senha) == null)
			return Erro(3, "Autenticação inválida ou expirada", ref erro);
		DateTime inicio, fim;
		if (!DateTime.TryParseExact(dataInicio, "yyyy/MM/dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out inicio)
			|| !DateTime.TryParseExact(dataFim, "yyyy/MM/dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out fim))
			return Erro(4, "Período inválido: " + dataInicio + " a " + dataFim, ref erro);
		var lista = new List<object>();
		foreach (XElement d in dados.Elements("documento"))
		{
			DateTime data = DataInclusao(d);
			if ((string)d.Attribute("cliente") != chave || data.Date < inicio || data.Date > fim
				|| (!string.IsNullOrEmpty(codigoDocumento) && (string)d.Attribute("codigo") != codigoDocumento))
				continue;
			lista.Add(new { IdDocumento = (long)d.Attribute("id"), Cliente = chave, CodigoServico = (string)d.Attribute("servico"),
				CodigoDocumento = (string)d.Attribute("codigo"), Titulo = (string)d.Attribute("titulo"), DataInclusao = data });
		}
		listaJSON = new JavaScriptSerializer().Serialize(lista);
		return true;
	}

	[WebMethod]
	public bool GetHtmlLaudoPeloIdDocumento(string cripto, string chave, long idDocumento, ref string html, ref string erro)
	{
		if (chave == null || Sessao("C", cripto) != chave)
			return Erro(3, "Autenticação inválida ou expirada", ref erro);
		XElement doc = Documento(Dados(), chave, idDocumento);
		if (doc == null)
			return Erro(5, "Documento " + idDocumento + " não encontrado", ref erro);
		html = doc.Value;
		return true;
	}

	[WebMethod]
	public bool ValidaAssinanteDoCliente(string cripto, string nomeCertificado, ref string erro)
	{
		string chave = Sessao("C", cripto);
		if (chave == null)
			return Erro(3, "Autenticação inválida ou expirada", ref erro);
		XElement usuario = Dados().Elements("usuario").First(u => (string)u.Attribute("chave") == chave);
		if (!usuario.Elements("assinante").Any(a => a.Value == nomeCertificado))
			return Erro(6, "O certificado de " + nomeCertificado + " não está autorizado a assinar pelo cliente " + chave, ref erro);
		return true;
	}

	[WebMethod]
	public bool Enviardocumento(string cripto, string chave, string senha, long idDocumento, byte[] documento, ref string erro)
	{
		XElement dados = Dados();
		if (chave == null || Sessao("C", cripto) != chave || Usuario(dados, chave, senha) == null)
			return Erro(3, "Autenticação inválida ou expirada", ref erro);
		if (Documento(dados, chave, idDocumento) == null)
			return Erro(5, "Documento " + idDocumento + " não encontrado", ref erro);
		if (documento == null || documento.Length < 5 || System.Text.Encoding.ASCII.GetString(documento, 0, 5) != "%PDF-")
			return Erro(7, "O documento " + idDocumento + " enviado não é um PDF", ref erro);
		string pasta = Server.MapPath("~/App_Data/recebidos");
		Directory.CreateDirectory(pasta);
		File.WriteAllBytes(Path.Combine(pasta, chave + "_" + idDocumento + ".pdf"), documento);
		return true;
	}

	[WebMethod]
	public bool VerificarVersaoAssinaWeb(string sessionkey, ref string versao, ref string erro)
	{
		if (Sessao("S", sessionkey) == null)
			return Erro(3, "Autenticação inválida ou expirada", ref erro);
		versao = (string)Dados().Attribute("versao");
		return true;
	}
}
