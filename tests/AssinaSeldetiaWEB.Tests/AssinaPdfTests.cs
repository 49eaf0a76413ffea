/*
 * Builds a blank two-page PDF in TEMP, runs AssinaPDF_PAdES on it with the test PKI's signer, and
 * then inspects the file left in the signed folder with pdfsig, PdfSharp and a raw byte search.
 * Message boxes raised during Execute are collected in caixas through Ambiente.Caixas, and each
 * test asserts on them once the run is over. The first test expects a visible, timestamped
 * signature on page index 1, with the downloaded copy removed from TEMP. The second signs once,
 * puts the signed file back as the download, and expects a second signing to be refused while both
 * files stay untouched.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using AssinaSeldetiaWEBCore;
using AssinaSeldetiaWEBCore.DAO;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using Xunit;

namespace AssinaSeldetiaWEB.Tests
{
	/// <summary>
	/// AssinaPDF_PAdES (the signing before the upload) with the test PKI's signer; the timestamp comes from the web-service
	/// stand-in's Carimbo.ashx. The signed files are checked with poppler's pdfsig.
	/// </summary>
	public class AssinaPdfTests
	{
		/// <summary>
		/// Filled by every Assina call of a test, so RecusaDocumentoJaAssinado sees the first run's
		/// boxes and the second's together; xUnit builds a new instance per test, so the list
		/// starts empty each time.
		/// </summary>
		private readonly List<string> caixas = new List<string>();

		/// <summary>
		/// xUnit runs this before every test, so each one starts from Preparar and GarantirServico.
		/// </summary>
		public AssinaPdfTests()
		{
			Ambiente.Preparar();
			Ambiente.GarantirServico();
		}

		/// <summary>A two-page PDF at TEMP\codigo.PDF, where the download leaves documents.</summary>
		private static void Baixado(string codigo)
		{
			PdfDocument d = new PdfDocument();
			d.AddPage();
			d.AddPage();
			d.Save(Configuracoes.GetPathTempdir() + codigo + ".PDF");
		}

		/// <summary>Signs TEMP\codigo.PDF; the text of each message box is recorded and the box closed.</summary>
		private void Assina(string codigo, ConfigInfo cfg)
		{
			caixas.AddRange(Ambiente.Caixas(() =>
			{
				AssinaPDF_PAdES a = new AssinaPDF_PAdES();
				a.LoginAtivo = Ambiente.LoginExemplo();
				a.ConfigInfo = cfg;
				// With true the certificate is read from the PFX path and password instead of a
				// list selection; the false call in CertificadoTests, given an empty list, fails
				// with the selection prompt.
				a.Certificado = CertificadoUtils.CarregaCertificado(true, null, Path.Combine(Ambiente.Stubs, "pki", "out", "signer.pfx"), "1234");
				// Execute reports its status and progress into these controls, so fresh ones that
				// belong to no form are supplied.
				a.LabelStatus = new Label();
				a.ProgressStatus = new ProgressBar();
				a.ListaDocumentoDTO = new List<DocumentoDTO> { new DocumentoDTO { CodigoDocumento = codigo, Cliente = Ambiente.CHAVE } };
				a.Execute();
			}));
		}

		private static string Pdfsig(string arquivo)
		{
			// Backslashes become forward slashes so a path built by GetPathAssinados still reaches
			// pdfsig, and -nocert skips certificate validation so only the signature and its
			// fields are reported.
			Process p = Process.Start(new ProcessStartInfo("pdfsig", "-nocert \"" + arquivo.Replace('\\', '/') + "\"") { UseShellExecute = false, RedirectStandardOutput = true });
			string saida = p.StandardOutput.ReadToEnd();
			// All output is read before WaitForExit, so a full pipe can't leave both processes
			// waiting on each other.
			p.WaitForExit();
			return saida;
		}

		[Fact]
		public void AssinaNaUltimaPaginaComCarimboDoTempo()
		{
			Baixado("PADES1");
			ConfigInfo cfg = new ConfigInfo { AssinaturaVisivel = true, AssinaturaPagina = 1, AssCustom = "N", AssinaturaMotivo = "Laudo",
				UsaCarimboTempo = true, CarimboTempoUrl = "http://localhost:56754/WSAssinaSeldeTia/Carimbo.ashx" };
			Assina("PADES1", cfg);

			string assinado = Configuracoes.GetPathAssinados() + "PADES1.PDF";
			string sig = Pdfsig(assinado);
			// No recorded box means Execute raised no error or warning while signing.
			Assert.Empty(caixas);
			Assert.Contains("Signer Certificate Common Name: JOAO DA SILVA:12345678909", sig);
			Assert.Contains("Total document signed", sig);
			Assert.Contains("Signature is Valid.", sig);
			// The OID of id-aa-signatureTimeStampToken, in the hex of /Contents.
			Assert.Contains("060B2A864886F70D010910020E", File.ReadAllText(assinado));
			PdfDocument d = PdfReader.Open(assinado, PdfDocumentOpenMode.Import);
			// The widget must be on page index 1, which AssinaturaPagina names, and page 0 must
			// carry no annotations at all.
			Assert.Null(d.Pages[0].Elements.GetArray("/Annots"));
			Assert.Equal("/Widget", d.Pages[1].Elements.GetArray("/Annots").Elements.GetDictionary(0).Elements.GetName("/Subtype"));
			// A successful signing removes the downloaded copy from TEMP.
			Assert.False(File.Exists(Configuracoes.GetPathTempdir() + "PADES1.PDF"));
		}

		[Fact]
		public void RecusaDocumentoJaAssinado()
		{
			Baixado("PADES2");
			ConfigInfo cfg = new ConfigInfo { AssCustom = "N" };
			Assina("PADES2", cfg);
			string assinado = Configuracoes.GetPathAssinados() + "PADES2.PDF", temp = Configuracoes.GetPathTempdir() + "PADES2.PDF";
			// The signed output is copied back to TEMP so the second run starts from a download
			// that already carries a signature.
			File.Copy(assinado, temp);
			byte[] antes = File.ReadAllBytes(assinado);

			Assina("PADES2", cfg);
			// The whole list must equal this one entry, so the first run raised no box and the
			// second raised only the refusal.
			Assert.Equal(new[] { "O documento contem uma assinatura digital e não pode ser protegido por senha." }, caixas);
			Assert.True(File.Exists(temp));
			// A byte-for-byte match shows the refused run did not rewrite the signed file.
			Assert.Equal(antes, File.ReadAllBytes(assinado));
		}
	}
}
