/*
 * Exercises the Core's list loading, login and upload classes against the local web service, after
 * saving the example login's config before each test. CarregaArquivos fills a ListView and a count
 * label for a period and an optional code filter. Login.AutenticaUsuario checks the password with
 * the service. EnviarLaudos uploads signed PDFs from the signed folder, deleting the file the
 * service accepts and keeping the one it refuses.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using AssinaSeldetiaWEBCore;
using AssinaSeldetiaWEBCore.DAO;
using AssinaSeldetiaWEBCore.Services;
using Xunit;

namespace AssinaSeldetiaWEB.Tests
{
	/// <summary>The web service through the Core, against the stand-in in stubs/WSAssinaSeldeTia.</summary>
	public class ServicoWSTests
	{
		private readonly LoginInfo login;

		public ServicoWSTests()
		{
			Ambiente.Preparar();
			// Fails at once if the generated client points anywhere other than the local test
			// service.
			Assert.StartsWith("http://localhost:56754/", new AssinaSeldetiaWEBCore.webreference.ServicoAssinaSeldeTia().Url);
			login = Ambiente.LoginExemplo();
			Ambiente.GarantirConfig(login);
		}

		[Fact]
		public void CarregaArquivosListaPeloPeriodoEPeloCodigo()
		{
			// The period is the whole previous month, from its first day to the day before the
			// current month starts.
			DateTime inicio = AssinaSeldetiaWEBCore.Util.SuporteData.GetStartOfCurrentMonth().AddMonths(-1);
			ListView lista = null;
			Label numero = null;
			Assert.Empty(Ambiente.Caixas(() =>
			{
				lista = new ListView();
				numero = new Label();
				new CarregaArquivos(login, lista, numero, new Label(), inicio, inicio.AddMonths(1).AddDays(-1), "").Execute();
				Assert.Equal(new[] { "L1004", "U1005" }, new[] { lista.Items[0].SubItems[2].Text, lista.Items[1].SubItems[2].Text });
				Assert.EndsWith(inicio.ToString("MM/yyyy"), lista.Items[1].SubItems[4].Text);

				// Spaces around the filter are ignored: only U1005 remains, its Tag holds the id
				// without the letter, and the label uses the singular.
				new CarregaArquivos(login, lista, numero, new Label(), inicio, inicio.AddMonths(1).AddDays(-1), " U1005 ").Execute();
			}));
			Assert.Single(lista.Items);
			Assert.Equal("1005", lista.Items[0].Tag);
			Assert.Equal("Ultrassonografia de Abdome", lista.Items[0].SubItems[3].Text);
			Assert.Equal("1 Documento", numero.Text);
		}

		[Fact]
		public void AutenticaUsuarioRecusaSenhaErradaComAMensagemDoServico()
		{
			LoginInfo errado = Ambiente.LoginExemplo();
			errado.Senha = "errada";
			bool aceito = true;
			List<string> caixas = Ambiente.Caixas(() => aceito = Login.AutenticaUsuario(ref errado));
			Assert.False(aceito);
			// A refused login must leave Cripto empty, and its single message is the service's
			// code and text joined by " : ".
			Assert.True(string.IsNullOrEmpty(errado.Cripto));
			Assert.Equal("1 : Chave ou senha inválida. Entre em contato com a SeldeTia.", Assert.Single(caixas));
		}

		[Fact]
		public void EnviarLaudosEntregaOPdfAssinadoEApagaOArquivoLocal()
		{
			string local = Configuracoes.GetPathAssinados() + "L1002.PDF", recusado = Configuracoes.GetPathAssinados() + "L9999.PDF";
			// The GUID makes each run's bytes unique, so the received file matches only if this
			// run uploaded it.
			byte[] pdf = System.Text.Encoding.ASCII.GetBytes("%PDF-1.4\n% teste " + Guid.NewGuid() + "\n%%EOF\n");
			File.WriteAllBytes(local, pdf);
			File.WriteAllBytes(recusado, pdf);
			LoginInfo ativo = login;
			Assert.Empty(Ambiente.Caixas(() =>
			{
				Assert.True(Login.AutenticaUsuario(ref ativo));
				EnviarLaudos envio = new EnviarLaudos();
				envio.LabelStatus = new Label();
				envio.ProgressStatus = new ProgressBar();
				envio.LoginAtivo = ativo;
				// 9999 is listed first, so the refusal must not stop 1002 from being sent.
				envio.ListaDocumentos = new List<DocumentoDTO> { new DocumentoDTO { IdDocumento = 9999, CodigoDocumento = "L9999" },
					new DocumentoDTO { IdDocumento = 1002, CodigoDocumento = "L1002" } };
				envio.Execute();
			}));
			Assert.Equal(pdf, File.ReadAllBytes(Path.Combine(Ambiente.Stubs, "WSAssinaSeldeTia", "App_Data", "recebidos", "CLI001_1002.pdf")));
			Assert.False(File.Exists(local));
			// The service refused 9999 ("não encontrado"): its signed file stays to be sent again.
			Assert.True(File.Exists(recusado));
		}
	}
}
