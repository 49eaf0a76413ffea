/*
 * Covers how laudos become PDFs: BuscarLaudos authenticates and downloads the checked list rows
 * into TEMP, ConverteLaudos converts stored documents from their .htm files, and Doc decides
 * whether an incoming document is new, unchanged or newer. PDF content is checked by pulling its
 * text out with pdftotext. The download test also reads the application log for the received and
 * converted totals.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Windows.Forms;
using AssinaSeldetiaWEBCore;
using AssinaSeldetiaWEBCore.DAO;
using AssinaSeldetiaWEBCore.Services;
using Xunit;

namespace AssinaSeldetiaWEB.Tests
{
	public class ConversaoTests
	{
		public ConversaoTests() { Ambiente.Preparar(); }

		private static string Temp(string nome) { return Path.Combine(Ambiente.Pasta, "TEMP", nome); }

		/// <summary>The text of a PDF, by poppler's pdftotext.</summary>
		private static string Texto(string pdf)
		{
			// The '-' sends the text to standard output, which is decoded as UTF-8 so accented
			// words compare correctly.
			ProcessStartInfo psi = new ProcessStartInfo("pdftotext", "\"" + pdf + "\" -") { UseShellExecute = false, RedirectStandardOutput = true, StandardOutputEncoding = Encoding.UTF8 };
			using (Process p = Process.Start(psi)) { string t = p.StandardOutput.ReadToEnd(); p.WaitForExit(); return t; }
		}

		private static ListViewItem Linha(string id, string servico, string codigo)
		{
			// Columns are blank, service, code, title and today's date; the Tag carries the
			// document id.
			ListViewItem it = new ListViewItem(new[] { "", servico, codigo, "Documento " + codigo, DateTime.Today.ToString("dd/MM/yyyy") });
			it.Tag = id;
			it.Checked = true;
			return it;
		}

		[Fact]
		public void BaixarParaAssinarGravaPdfComOTextoDoServicoERegistraARecusa()
		{
			LoginInfo login = Ambiente.LoginExemplo();
			Ambiente.GarantirConfig(login);
			string cripto = "", erro = "";
			// AutenticacaoV2 fills cripto, which the login then carries into the download; on
			// failure erro becomes the assertion message.
			Assert.True(new ServicoWS().GetInstance(login.Id).AutenticacaoV2(login.Chave, login.Senha, ref cripto, ref erro), erro);
			login.Cripto = cripto;
			// Deleting any earlier file makes the content check depend on this run only.
			File.Delete(Temp("L1001.PDF"));

			ListView lista = new ListView { CheckBoxes = true };
			lista.Items.Add(Linha("1001", "LAB", "L1001"));
			// The row with id 9999 must leave no PDF, and the log totals count only the one laudo
			// that arrived.
			lista.Items.Add(Linha("9999", "LAB", "X9999"));
			BuscarLaudos busca = new BuscarLaudos { lvwItems = lista, LoginAtivo = login, LabelStatus = new Label(), ProgressStatus = new ProgressBar() };
			busca.Execute();

			Assert.Contains("Hemácias 4,8 milhões", Texto(Temp("L1001.PDF")));
			Assert.False(File.Exists(Temp("X9999.PDF")));
			string log = File.ReadAllText(Path.Combine(Ambiente.Pasta, "LOG", "AssinaSeldeTiaWeb.log"));
			Assert.Contains("Total de laudos recebidos   : 1", log);
			Assert.Contains("Total de laudos convertidos : 1", log);
		}

		[Fact]
		public void ConverteLaudosConverteODocumentoPulaRPELimpaOsHtm()
		{
			// Empties the document table, so ConverteLaudos sees only the two rows inserted here.
			Doc.ExcluiTodosDocumento();
			foreach (string servico in new[] { "LAB", "RP" })
			{
				DocInfo d = new DocInfo { Cliente = Ambiente.CHAVE, IdDoc = servico == "RP" ? 880002 : 880001, Servico = servico, Documento = "D" + servico, Titulo = "Laudo", Data_inclusao = DateTime.Now, Situacao = "N", Formatacao = "", MostraCabRodape = "" };
				d.Url = Path.Combine(Ambiente.Pasta, d.IdDoc + ".htm");
				File.WriteAllText(d.Url, "<html><body><h1>Laudo " + d.IdDoc + " convertido</h1></body></html>");
				// ExisteDocumentoMesmaDataInclusao chooses the action (INCLUI on an empty table)
				// that AtualizaDocumento then applies.
				Doc.AtualizaDocumento(d, Doc.ExisteDocumentoMesmaDataInclusao(d.Cliente, d.IdDoc, d.Data_inclusao));
				File.Delete(Temp(d.IdDoc + ".PDF"));
			}

			new CommandHandler().Run(new ConverteLaudos());

			Assert.Contains("Laudo 880001 convertido", Texto(Temp("880001.PDF")));
			// The RP document gets no PDF, yet every .htm in the folder is deleted; a logs folder
			// would mean ConverteLaudos recorded an error.
			Assert.False(File.Exists(Temp("880002.PDF")));
			Assert.Empty(Directory.GetFiles(Ambiente.Pasta, "*.htm"));
			Assert.False(Directory.Exists(Path.Combine(Ambiente.Pasta, "logs")), "ConverteLaudos registrou erro");
		}

		[Fact]
		public void DocumentoSoEAlteradoQuandoChegaComDataPosterior()
		{
			DateTime data = new DateTime(2026, 3, 9, 10, 30, 0);
			DocInfo d = new DocInfo { Cliente = Ambiente.CHAVE, IdDoc = 990001, Servico = "LAB", Documento = "D990001", Titulo = "Laudo", Data_inclusao = data, Situacao = "L" };
			// Trace: before the insert the lookup gives INCLUI; with the same time it gives
			// CONTINUA; one second later it gives ALTERA; and another client with the same id
			// gives INCLUI, so the match uses both client and id.
			Assert.Equal(Doc.TipoAcao.INCLUI, Doc.ExisteDocumentoMesmaDataInclusao(d.Cliente, d.IdDoc, data));
			Doc.AtualizaDocumento(d, Doc.TipoAcao.INCLUI);

			Assert.Equal(Doc.TipoAcao.CONTINUA, Doc.ExisteDocumentoMesmaDataInclusao(d.Cliente, d.IdDoc, data));
			Assert.Equal(Doc.TipoAcao.ALTERA, Doc.ExisteDocumentoMesmaDataInclusao(d.Cliente, d.IdDoc, data.AddSeconds(1)));
			Assert.Equal(Doc.TipoAcao.INCLUI, Doc.ExisteDocumentoMesmaDataInclusao("OUTRO", d.IdDoc, data));
		}
	}
}
