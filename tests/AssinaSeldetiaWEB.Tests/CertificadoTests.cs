/*
 * Drives certificate handling through frmAssinaLaudo, frmPrincipal and CertificadoUtils, using PFX
 * files from the test PKI folder. Private handlers and fields of the forms are reached by
 * reflection (Chama, Campo), and every message box raised inside Executa is recorded in caixas.
 * The dialog test walks through picking a certificate from the Windows list, a wrong and then a
 * right PFX password, and CRL checks for a good and a revoked certificate. The other tests cover
 * lookup by name, the verdict of ValidaCertificado for four kinds of certificate, and the error
 * messages of CarregaCertificado.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using AssinaSeldetiaWEBCore;
using SBX509;
using Xunit;

namespace AssinaSeldetiaWEB.Tests
{
	/// <summary>
	/// Certificates of the test PKI (stubs/pki/gerar.sh) through
	/// frmAssinaLaudo, frmPrincipal and CertificadoUtils; CRLs come from the web-service stand-in.
	/// </summary>
	public class CertificadoTests
	{
		/// <summary>
		/// Common name of the test signer, matched in the certificate list and in loaded
		/// certificates.
		/// </summary>
		private const string NOME = "JOAO DA SILVA:12345678909";
		private readonly List<string> caixas = new List<string>();

		public CertificadoTests()
		{
			Ambiente.Preparar();
			Ambiente.GarantirConfig(Ambiente.LoginExemplo());
		}

		private static string Pfx(string nome) { return Path.Combine(Ambiente.Stubs, "pki", "out", nome); }

		private void Executa(Action acao) { caixas.AddRange(Ambiente.Caixas(acao)); }

		private static object Chama(object o, string metodo, params object[] args)
		{
			// Unwraps TargetInvocationException so that tests, and Assert.Throws, see the
			// handler's own exception.
			try { return o.GetType().GetMethod(metodo, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, args); }
			catch (TargetInvocationException ex) { throw ex.InnerException; }
		}

		private static T Campo<T>(object o, string nome)
		{
			// Reads a private instance field, such as a designer control, by name; a wrong name
			// makes GetField return null and the call throw NullReferenceException.
			return (T)o.GetType().GetField(nome, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
		}

		[Fact]
		public void DialogoListaAssinanteDoRepositorioAceitaPfxEBaixaLCR()
		{
			// btnLCR_Click leaves the downloaded CRL at temp0.crl in the temp folder; deleting it
			// first makes the byte comparison at the end depend on this run's download only.
			string lcr = Path.GetTempPath() + "temp0.crl";
			File.Delete(lcr);
			DialogResult senhaErrada = DialogResult.None, pfxBom = DialogResult.None;
			string usos = null, nome = null;
			Executa(() =>
			{
				frmPrincipal.GetInstance().SetaLoginAtivo(Ambiente.LoginExemplo());
				frmAssinaLaudo d = new frmAssinaLaudo();
				Chama(d, "frmAssinaLaudo_Load", null, EventArgs.Empty);
				ListView lv = Campo<ListView>(d, "lvCertificados");
				ListViewItem item = lv.Items.Cast<ListViewItem>().Single(i => i.SubItems[1].Text == NOME);
				Assert.Equal("Yes", item.SubItems[4].Text);
				// Reading Handle creates the list's native control before the item is selected, so
				// the selection is made on a live control.
				Assert.NotEqual(IntPtr.Zero, lv.Handle);
				item.Selected = true;
				usos = Campo<Label>(d, "lblKeyUsage").Text;

				Campo<CheckBox>(d, "chkCertificadoPFX").Checked = true;
				Campo<TextBox>(d, "txtCertificadoPFX").Text = Pfx("signer.pfx");
				Campo<TextBox>(d, "txtSenhaCertificadoPFX").Text = "errada";
				// A wrong PFX password leaves the dialog with Abort and raises the decrypt box,
				// the first entry expected in caixas.
				Chama(d, "btnAssinar_Click", null, EventArgs.Empty);
				senhaErrada = d.DialogResult;
				Campo<TextBox>(d, "txtSenhaCertificadoPFX").Text = "1234";
				Chama(d, "btnAssinar_Click", null, EventArgs.Empty);
				pfxBom = d.DialogResult;
				nome = d.GetFCertificate.SubjectName.CommonName;
				// With the good PFX the CRL check downloads the list and raises no box; with
				// revoked.pfx it raises the revoked box, the second entry in caixas.
				Chama(d, "btnLCR_Click", null, EventArgs.Empty);
				Campo<TextBox>(d, "txtCertificadoPFX").Text = Pfx("revoked.pfx");
				Chama(d, "btnLCR_Click", null, EventArgs.Empty);
				d.Dispose();
				frmPrincipal.GetInstance().Dispose();
				// Clears the singleton so that the next GetInstance builds a new frmPrincipal
				// instead of returning this disposed one.
				typeof(frmPrincipal).GetField("_instance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
			});
			Assert.Contains("PrivateKey : Available KeyUsage :Digital Signitare, Non-repudiation", usos);
			Assert.Equal(DialogResult.Abort, senhaErrada);
			Assert.Equal(new[] { "Senha inválida foi especificada. Certificado não pode decifrar.", "Certificado está revogado pela Emissora" }, caixas);
			Assert.Equal(DialogResult.OK, pfxBom);
			Assert.Equal(NOME, nome);
			Assert.Equal(File.ReadAllBytes(Path.Combine(Ambiente.Stubs, "WSAssinaSeldeTia", "lcr", "ac-teste.crl")), File.ReadAllBytes(lcr));
		}

		[Fact]
		public void ConfiguracaoAchaCertificadoNoRepositorioPeloNome()
		{
			TElX509Certificate cert = null;
			Executa(() =>
			{
				frmPrincipal p = new frmPrincipal();
				// With type WIN the certificate is looked up by its common name, and the test
				// expects one that has a private key.
				cert = (TElX509Certificate)Chama(p, "CarregaCertificadoPreSelecionado", "WIN", NOME);
				p.Dispose();
			});
			Assert.Equal(NOME, cert.SubjectName.CommonName);
			Assert.True(cert.ToX509Certificate2().HasPrivateKey);
		}

		[Theory]
		[InlineData("signer.pfx", null)]
		[InlineData("revoked.pfx", "Certificado está revogado pela Emissora")]
		[InlineData("cifragem.pfx", "não possui finalidade de Assinatura Digital e/ou Não-Repúdio")]
		[InlineData("selfsigned.pfx", "certificado é auto-assinado")]
		public void ValidaCertificadoAceitaSoAssinanteValidoDaCadeiaConfiavel(string pfx, string motivo)
		{
			bool valido = false;
			StringBuilder msg = new StringBuilder();
			// Every PFX in the theory shares the password 1234, so only the certificate itself
			// decides the verdict; msg collects the reason for a refusal.
			Executa(() => valido = CertificadoUtils.ValidaCertificado(CertificadoUtils.CarregaCertificado(true, null, Pfx(pfx), "1234"), ref msg));
			Assert.Equal(motivo == null, valido);
			if (motivo == null) Assert.Equal("", msg.ToString());
			else Assert.Contains(motivo, msg.ToString());
			// Only the self-signed one asks whether to use it anyway (answered No here).
			Assert.Equal(pfx == "selfsigned.pfx" ? 1 : 0, caixas.Count);
		}

		[Fact]
		public void CarregaCertificadoFalhaComAMensagemDoErro()
		{
			// The exception carries the library's message unchanged; with false and an empty list,
			// having nothing selected gives the selection prompt.
			Exception e = Assert.Throws<Exception>(() => CertificadoUtils.CarregaCertificado(true, null, Pfx("signer.pfx"), "errada"));
			Assert.Equal("Senha inválida foi especificada. Certificado não pode decifrar.", e.Message);
			e = Assert.Throws<Exception>(() => CertificadoUtils.CarregaCertificado(false, new ListView(), "", ""));
			Assert.Equal("Selecione um certificado !", e.Message);
		}
	}
}
