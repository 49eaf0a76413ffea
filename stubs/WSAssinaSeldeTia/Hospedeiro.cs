// Stand-in for Debian's xsp4 (4.2 does not start under Mono 6.8): serves this ASP.NET folder through HttpListener.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;
using System.Web;
using System.Web.Hosting;

public class Hospedeiro : MarshalByRefObject
{
	static Hospedeiro app;
	static string virtual_, pasta;

	// Uso: mono bin/Hospedeiro.exe <porta> <caminho virtual> <pasta da aplicação>
	static void Main(string[] args)
	{
		// The port, virtual path and folder are positional arguments here, where xsp4 takes them
		// as the --port and --applications options.
		virtual_ = args[1];
		pasta = Path.GetFullPath(args[2]);
		HttpListener ouvinte = new HttpListener();
		ouvinte.Prefixes.Add("http://localhost:" + args[0] + virtual_ + "/");
		ouvinte.Start();
		Console.WriteLine("Servindo " + pasta + " em http://localhost:" + args[0] + virtual_ + "/");
		while (true)
			ThreadPool.QueueUserWorkItem(Atender, ouvinte.GetContext());
	}

	static Hospedeiro App(bool nova)
	{
		lock (typeof(Hospedeiro))
		{
			if (app == null || nova)
				app = (Hospedeiro)ApplicationHost.CreateApplicationHost(typeof(Hospedeiro), virtual_, pasta);
			return app;
		}
	}

	static void Atender(object o)
	{
		HttpListenerContext c = (HttpListenerContext)o;
		try
		{
			MemoryStream corpo = new MemoryStream();
			c.Request.InputStream.CopyTo(corpo);
			List<string> cab = new List<string>();
			foreach (string n in c.Request.Headers)
			{
				cab.Add(n);
				cab.Add(c.Request.Headers[n]);
			}
			string pagina = Uri.UnescapeDataString(c.Request.Url.AbsolutePath.Substring(virtual_.Length + 1));
			string pasta1 = pagina.Split('/')[0].ToLowerInvariant();
			if (pasta1 == "bin" || pasta1 == "app_data" || pasta1 == "app_code")
				throw new FileNotFoundException(pagina);
			Resposta r;
			try
			{
				r = App(false).Processar(c.Request.HttpMethod, pagina, c.Request.Url.Query.TrimStart('?'), cab.ToArray(), corpo.ToArray());
			}
			catch (AppDomainUnloadedException)
			{
				r = App(true).Processar(c.Request.HttpMethod, pagina, c.Request.Url.Query.TrimStart('?'), cab.ToArray(), corpo.ToArray());
			}
			c.Response.StatusCode = r.Status;
			c.Response.StatusDescription = r.Descricao;
			for (int i = 0; i < r.Cabecalhos.Count; i += 2)
			{
				string n = r.Cabecalhos[i].ToLowerInvariant();
				if (n == "content-type")
					c.Response.ContentType = r.Cabecalhos[i + 1];
				else if (n != "content-length" && n != "transfer-encoding" && n != "connection" && n != "server" && n != "date")
					c.Response.AppendHeader(r.Cabecalhos[i], r.Cabecalhos[i + 1]);
			}
			c.Response.ContentLength64 = r.Corpo.Length;
			c.Response.OutputStream.Write(r.Corpo, 0, r.Corpo.Length);
		}
		catch (FileNotFoundException)
		{
			c.Response.StatusCode = 404;
		}
		catch (Exception e)
		{
			Console.Error.WriteLine(e);
			c.Response.StatusCode = 500;
		}
		c.Response.Close();
	}

	public override object InitializeLifetimeService()
	{
		return null;
	}

	// Runs in the application's domain.
	public Resposta Processar(string verbo, string pagina, string query, string[] cabecalhos, byte[] corpo)
	{
		Pedido p = new Pedido(verbo, pagina, query, cabecalhos, corpo);
		HttpRuntime.ProcessRequest(p);
		p.Fim.WaitOne(TimeSpan.FromMinutes(2));
		p.Resposta.Corpo = p.Saida.ToArray();
		return p.Resposta;
	}

	[Serializable]
	public class Resposta
	{
		public int Status = 200;
		public string Descricao = "OK";
		public List<string> Cabecalhos = new List<string>();
		public byte[] Corpo;
	}

	class Pedido : SimpleWorkerRequest
	{
		string verbo, caminho, pagina;
		Dictionary<string, string> cab = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
		byte[] corpo;
		public Resposta Resposta = new Resposta();
		public MemoryStream Saida = new MemoryStream();
		public ManualResetEvent Fim = new ManualResetEvent(false);

		public Pedido(string verbo, string pagina, string query, string[] cabecalhos, byte[] corpo) : base(pagina, query, TextWriter.Null)
		{
			this.verbo = verbo;
			this.pagina = pagina;
			caminho = HttpRuntime.AppDomainAppVirtualPath.TrimEnd('/') + "/" + pagina;
			this.corpo = corpo;
			for (int i = 0; i < cabecalhos.Length; i += 2)
				cab[cabecalhos[i]] = cabecalhos[i + 1];
		}

		public override string GetHttpVerbName() { return verbo; }
		public override string GetUriPath() { return caminho; }
		public override string GetFilePath() { return caminho; }
		public override string GetPathInfo() { return ""; }
		public override string GetFilePathTranslated() { return Path.Combine(GetAppPathTranslated(), pagina); }
		public override string GetKnownRequestHeader(int indice) { return GetUnknownRequestHeader(GetKnownRequestHeaderName(indice)); }
		public override string GetUnknownRequestHeader(string nome) { string v; return cab.TryGetValue(nome, out v) ? v : null; }
		public override byte[] GetPreloadedEntityBody() { return corpo; }
		public override bool IsEntireEntityBodyIsPreloaded() { return true; }
		public override void SendStatus(int status, string descricao) { Resposta.Status = status; Resposta.Descricao = descricao; }
		public override void SendKnownResponseHeader(int indice, string valor) { SendUnknownResponseHeader(GetKnownResponseHeaderName(indice), valor); }
		public override void SendUnknownResponseHeader(string nome, string valor) { Resposta.Cabecalhos.Add(nome); Resposta.Cabecalhos.Add(valor); }
		public override void SendResponseFromMemory(byte[] dados, int tamanho) { Saida.Write(dados, 0, tamanho); }
		public override void EndOfRequest() { Fim.Set(); }

		public override string[][] GetUnknownRequestHeaders()
		{
			List<string[]> lista = new List<string[]>();
			foreach (KeyValuePair<string, string> h in cab)
				if (GetKnownRequestHeaderIndex(h.Key) < 0)
					lista.Add(new string[] { h.Key, h.Value });
			return lista.ToArray();
		}

		public override void SendResponseFromFile(string arquivo, long inicio, long tamanho)
		{
			using (FileStream f = File.OpenRead(arquivo))
			{
				f.Position = inicio;
				byte[] b = new byte[tamanho];
				Saida.Write(b, 0, f.Read(b, 0, b.Length));
			}
		}
	}
}
